/*
 * Coordinates a flock of BirdScatter birds flying away from the player and back again. Each bird
 * registers through GetSerial and gets a slot in birdsIndex. A touched bird calls OneBirdWillFly,
 * which records it in flight order and sends it to the landing point at that index. Once more than
 * half have flown, a 0.5 s delay sends all the rest. Birds call StartGroupTimer on takeoff and
 * ResetGroupDelay on landing, and when that countdown runs out groupAwayTimer flies every sent
 * bird back and clears the order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BirdGroup : MonoBehaviour
{

    /// <summary>
    /// Seconds the group waits after the last reset before the birds return.
    /// </summary>
    const float groupReturnDefault = 10f;

    // ------ variables

    [SerializeField]
    BirdScatter[] birds;
    /// <summary>
    /// Birds in the order they were sent, where the index is also the landing point each one was
    /// given.
    /// </summary>
    BirdScatter[] birdsInOrder;
    /// <summary>
    /// Birds by serial number, filled by GetSerial.
    /// </summary>
    BirdScatter[] birdsIndex;
    /// <summary>
    /// Count of birds sent so far, which is also the next landing index and the range of
    /// birdsInOrder that groupAwayTimer walks.
    /// </summary>
    int birdIndex;

    [SerializeField]
    float BirdGroupSpeed;

    // ------- sequential

    int serialGen;
    /// <summary>
    /// Indexed by serial; true while that bird is away, and cleared by StopUse when it has flown
    /// back.
    /// </summary>
    bool[] usecheck;


    // ------- landing
    [SerializeField]
    LandingCluster lc;

    // ------- timer stuff

    bool birdsFlown;

    bool awayTimerStarted;

    [HideInInspector]
    public float groupReturnDelay;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    // ---------- method time

    public int GetSerial(BirdScatter bird)
    {
        // Serials are handed out 0, 1, 2… in call order, so at most birds.Length birds can
        // register.
        int getSeq = serialGen;
        serialGen++;

        birdsIndex[getSeq] = bird;

        return getSeq;
    }

    public float GetBirdSpeed()
    {
        return BirdGroupSpeed;
    }

    public void ResetGroupDelay()
    {
        groupReturnDelay = groupReturnDefault;
    }

    IEnumerator groupAwayTimer()
    {
        awayTimerStarted = true;
        // Each landing refills the delay to 10 s, so the return starts 10 s after the last landing
        // or takeoff.
        while (groupReturnDelay > 0)
        {
            groupReturnDelay -= Time.deltaTime;
            yield return wfu;
        }

        for (int a = 0; a < birdIndex; a++)
        {
            birdsInOrder[a].FlyBack();
            birdsInOrder[a] = null;
        }

        // Resetting the count makes the next touch start again at landing point 0.
        birdIndex = 0;
        birdsFlown = false;
        awayTimerStarted = false;

        

    }

    public void StartGroupTimer()
    {
        ResetGroupDelay();
        // Only one countdown runs; later calls just refill the delay.
        if (!awayTimerStarted)
        {
            StartCoroutine(groupAwayTimer());
        }
    }
    
    public void OneBirdWillFly(BirdScatter bird)
    {
        // Calls after every bird has been sent are ignored.
        if(birdIndex < birds.Length)
        {
            birdsInOrder[birdIndex] = bird;
            usecheck[bird.ReturnSerialNo()] = true;

            bird.SendOnFlight(lc.GetTransform(birdIndex));

            birdIndex++;

            // Example: with 6 birds the fourth touch makes birdIndex 4 > 3 and starts the scatter,
            // and birdsFlown stops it from starting twice.
            if(birdIndex > birds.Length / 2 && !birdsFlown)
            {
                birdsFlown = true; 

                // Colliders go off so the remaining birds are not touched one by one during the
                // delay.
                for(int a = 0; a < birds.Length; a++)
                {
                    birds[a].SetCollider(false);
                }

                StartCoroutine(AllFlyDelay(0.5f));
            }


        }
    }

    public void StopUse(int seq)
    {
        usecheck[seq] = false;
    }

    void AllBirdsFly()
    {
        // Counts the empty order slots, then subtracts them. For example, 6 birds with 4 sent
        // gives 2 nulls, so current becomes 4, the next free landing point.
        int current = 0;
        for (int a = 0; a < birds.Length; a++)
        {
            if (birdsInOrder[a] == null)
            {
                current++;
            }
        }

        current = birds.Length - current;

        // Every serial not yet flown goes to the next landing point in turn, so the cluster needs
        // at least birds.Length points.
        for (int a = 0; a < usecheck.Length; a++)
        {
            if (!usecheck[a])
            {
                birdsIndex[a].SendOnFlight(lc.GetTransform(current));
                birdsInOrder[current] = birdsIndex[a];
                usecheck[a] = true;
                birdIndex++;

                current++;

            }
        }
    
    }

    void getBird()
    {

    }

    IEnumerator AllFlyDelay(float t)
    {
        while(t > 0f)
        {
            t -= Time.deltaTime;
            yield return wfu;
        }

        AllBirdsFly();
    }

    // Start is called before the first frame update
    void Start()
    {

        // All three arrays are sized to the serialized bird list.
        birdsInOrder = new BirdScatter[birds.Length];
        usecheck = new bool[birds.Length];
        birdsIndex = new BirdScatter[birds.Length];

        for (int a = 0; a < birds.Length; a++)
        {
            // One small trigger box per bird is added on the group object, offset by that bird's
            // local position.
            BoxCollider2D boxCol = this.gameObject.AddComponent<BoxCollider2D>();
            boxCol.offset = birds[a].transform.localPosition;
            boxCol.size = new Vector2(0.05f, 0.05f);
            boxCol.isTrigger = true;
        }
    }

   
}
