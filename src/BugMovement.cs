/*
 * Walks a bug around BugPositions in a loop. Each segment between neighbouring points is split
 * into a random number of evenly spaced sub-points. Awake sets up the first segment, and a GUI
 * button starts BugMover. BugMover lerps between consecutive sub-points, then moves the pointers
 * on through GetNextTempTransforms, and through GetNextTransforms at the end of a segment. time
 * and tMax are shared by StartTravel and BugMover.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BugMovement : MonoBehaviour
{

    // -------- enums

    enum States
    {
        Still,
        Moving
    }
    // -------- transforms etc

    [SerializeField]
    Transform[] BugPositions;
    /// <summary>
    /// The walk starts on the segment from point 0 to point 1.
    /// </summary>
    int nextPosPointer = 1;
    /// <summary>
    /// Stays -1 until Awake, which sets it after the first segment is built.
    /// </summary>
    int MaxPointer = -1;
    [SerializeField]
    Transform bug;

    [SerializeField]
    Animator anim;
    int anim_walk;

    States currentState;

    [SerializeField]
    float bugSpeed;

    Vector2 lastPos;
    Vector2 nextPos;
    /// <summary>
    /// Sub-points of the current segment, rebuilt for each segment.
    /// </summary>
    Vector2[] tempPos;

    int lastPosPointer;
    int lastTempPosPointer;
    int nextTempPosPointer = 1;


    // ---------- randomisation

    float wander;
    int randomJumps;

    float time;
    float tMax;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    void Awake()
    {
        lastPos = BugPositions[lastPosPointer].position;
        nextPos = BugPositions[nextPosPointer].position;

       
        GenerateTempPos();

        MaxPointer = BugPositions.Length - 1;

        anim_walk = Animator.StringToHash("Moving");
    }

    void GetNextTransforms()
    {
        // Walks every point up to MaxPointer, then back to point 0.
        if (nextPosPointer < MaxPointer && lastPosPointer < MaxPointer)
        {
            lastPosPointer++;
            nextPosPointer++;

        }
        else if (nextPosPointer == MaxPointer)
        {
            lastPosPointer++;
            nextPosPointer = 0;
        }
        else if (lastPosPointer == MaxPointer)
        {
            lastPosPointer = 0;
            nextPosPointer++;
        }

        lastPos = BugPositions[lastPosPointer].position;
        nextPos = BugPositions[nextPosPointer].position;


        GenerateTempPos();

        

    }


    void GenerateTempPos()
    {
        // The integer Range gives 5 to 14 sub-points. Point a sits at fraction a/n, so n=5 gives
        // 0, 0.2, 0.4, 0.6 and 0.8 along the segment.
        randomJumps = Random.Range(5, 15);

        tempPos = new Vector2[randomJumps];

        

        float splitX = 1f / randomJumps;


       

     
        for (int a = 0; a < randomJumps; a++)
        {
            tempPos[a] = Vector2.Lerp(lastPos, nextPos, splitX * a);
        }



        StartTravel();

    }

    void StartTravel()
    {
        // The step's duration in seconds is its length divided by bugSpeed; a zero-length step
        // gives 0, so BugMover skips its loop.
        time = Vector2.Distance(tempPos[lastTempPosPointer], tempPos[nextTempPosPointer]) / bugSpeed;

        tMax = time;
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "l2"))
        {
            // One mover walks the bug: a press while it walks starts no other, which would share
            // its pointers and time.
            if (currentState != States.Still)
                return;
            ChangeState(States.Moving);

            StartCoroutine(BugMover());
        }
    }
    void GetNextTempTransforms()
    {
        // Steps through the sub-point pairs. At the last pair it restarts at 0/1 and moves on to
        // the next segment, which rebuilds tempPos.
        if (nextTempPosPointer < randomJumps - 1)
        {
            lastTempPosPointer++;
            nextTempPosPointer++;
        }
        else if (nextTempPosPointer == randomJumps - 1)
        {
            lastTempPosPointer = 0;
            nextTempPosPointer = 1;

            GetNextTransforms();
        }



        StartTravel();
    }

    void ChangeState(States s)
    {
        currentState = s;

        switch(s)
        {
            case States.Still:
                anim.SetBool(anim_walk, false);
                break;

            case States.Moving:
                anim.SetBool(anim_walk, true);
                break;
        }
    }

    IEnumerator BugMover()
    {
        

        while (time > 0)
        {

            // Goes from 0 to 1 as time runs down.
            float amount = 1 - (1 / tMax) * time;

            Debug.Log("1 - (1 / " + tMax + ") * " + time + " = " + amount);
            
            bug.transform.position = Vector2.Lerp(tempPos[lastTempPosPointer], tempPos[nextTempPosPointer], amount);
            Quaternion look = bug.transform.rotation;
            // The sub-point's position is used as the look direction.
            look.SetLookRotation(tempPos[nextTempPosPointer]);
            bug.transform.rotation = look;
            
            // Subtracting fixedDeltaTime matches the WaitForFixedUpdate step.
            time -= Time.fixedDeltaTime;
            yield return wfu;
        }

        // This moves the pointers on, sets a new time and walks the next step.
        GetNextTempTransforms();
        // Each step starts a fresh coroutine, so the walk never ends and the state stays Moving.
        StartCoroutine(BugMover());
    }

    
}
