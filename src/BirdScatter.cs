/*
 * Drives one bird that idles with random sounds and random facing flips, then flies a four-point
 * arc to a landing point and later back. Start caches components, registers with its BirdGroup for
 * a serial and starts two idle coroutines. SendOnFlight builds TravelPoints and runs FlyFlyAway.
 * FlyBack reverses those points and runs FlyFlyAway again as a return. randomAnimate is false
 * during a flight, which pauses both idle behaviours.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BirdScatter : SoundMultiChoice
{

    

    Collider2D col;
    Animator anim;
    int anim_fly;

    Vector3 startPos;
    SpriteRenderer sr;

    [SerializeField]
    BirdGroup myBirdGroup;

    int serialNumber;
    bool facingRight;

    /// <summary>
    /// Stops the bird being sent twice; it is cleared only after it has flown back.
    /// </summary>
    bool flightTaken;

    /// <summary>
    /// Starts at 0, so AnimationSeq flips the bird on its very first step.
    /// </summary>
    int randomiser;

    enum flightType
    {
        Away,
        Return
    }

    /// <summary>
    /// Facing at takeoff, so that the return flight faces the opposite way.
    /// </summary>
    bool arrivalDirection;

    WaitForSeconds wfs;

    /// <summary>
    /// Z rotations blended during the first leg: -40 when facing right, +40 when facing left.
    /// </summary>
    Vector3 euNorm = new Vector3(0, 0, 0);
    Vector3 euStraight = new Vector3(0, 0, -40);
    Vector3 leuStraight = new Vector3(0, 0, 40);

    WaitForSeconds wfsB = new WaitForSeconds(0.5f);

    /// <summary>
    /// Holds the start, two raised midpoints and the destination, in that order.
    /// </summary>
    Vector3[] TravelPoints = new Vector3[4];

    bool randomAnimate = true;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();


    /// <summary>
    /// Counts in 0.5 s steps. For example, a target of 3.2 is reached after seven waits, so the
    /// clip plays at 3.5 s and a new target is drawn.
    /// </summary>
    IEnumerator BirdStatic()
    {
        float secondCount = 0f;
        float secondTarget = Random.Range(2.5f, 5f);

        while (true)
        {
            if (secondCount >= secondTarget)
            {

                // No idle clip plays while flying, although the count keeps going.
                if (randomAnimate)
                    PlayRandomClip(0, 0, 13);


                secondCount = 0f;
                secondTarget = Random.Range(2.5f, 5f);
            }
            else
            {
                secondCount += 0.5f;
            }


            yield return wfsB;
        }

    }

    void GetSerialNumber()
    {
        serialNumber = myBirdGroup.GetSerial(this);
    }

    public int ReturnSerialNo()
    {
        return serialNumber;
    }

    // Start is called before the first frame update
    void Start()
    {
        wfs = new WaitForSeconds(0.25f);

        sr = this.GetComponent<SpriteRenderer>();
        anim = this.GetComponent<Animator>();

        // World position captured once; each return flight ends exactly here.
        startPos = this.transform.position;

        anim_fly = Animator.StringToHash("Fly");
        col = this.GetComponent<Collider2D>();

        GetSerialNumber();

        StartCoroutine(AnimationSeq());
        StartCoroutine(BirdStatic());
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        // Only a player in the Normal state sends the bird, and the collider is turned off at once
        // so one touch counts once.
        if (c.tag == "Player")
        {
            if (PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
            {
                col.enabled = false;
                myBirdGroup.OneBirdWillFly(this);
            }
        }
    }

    public void SetCollider(bool b)
    {
        col.enabled = b;
    }
    

    /// <summary>
    /// Flips the facing after randomiser steps of 0.25 s; the integer Range gives 10–19, so a flip
    /// comes every 2.5–4.75 s.
    /// </summary>
    IEnumerator AnimationSeq()
    {
        int loopNo = 0;

        while (true)
        {

            if (randomAnimate)
            {
                if (loopNo >= randomiser)
                {
                    if (facingRight == true)
                    {
                        FaceItRight(false);
                    }
                    else if (facingRight == false)
                    {
                        FaceItRight(true);
                    }

                    loopNo = 0;

                    randomiser = Random.Range(10, 20);
                }
            }




            if (randomAnimate)
            {
                // The counter is frozen during a flight, so it resumes where it left off.
                loopNo++;
            }

            yield return wfs;
        }
    }

    public void SendOnFlight(Transform destination)
    {
        if (!flightTaken)
        {

            PlayRandomClip(1, 14, 27);

            flightTaken = true;
            // Every takeoff starts the group countdown or refills it.
            myBirdGroup.StartGroupTimer();

            TravelPoints[0] = startPos;
            TravelPoints[3] = destination.position; 
            float horizontalD = destination.position.x - startPos.x;
            float verticaD =  Mathf.Abs(startPos.y - destination.position.y);
            // The sign of the horizontal gap picks the facing; a gap of zero keeps the current
            // facing.
            if (horizontalD > 0)
            {
                FaceItRight(true);
            }
            else if (horizontalD < 0)
            {
                FaceItRight(false);
            }



            arrivalDirection = facingRight;


            // Both midpoints sit at the start height plus 1.33 times the vertical gap, and at
            // quarter steps across. For example, start (0,0) and destination (4,-1) give (1,1.33)
            // and (2,1.33).
            float mid = verticaD * 1.33f;
            float distanceSplit = horizontalD * 0.25f;

         

            for (int a = 1; a < 3; a++)
            {
                TravelPoints[a] = new Vector3(startPos.x + distanceSplit * a, startPos.y + mid, startPos.z);
            }

            StartCoroutine(FlyFlyAway(flightType.Away));
        }
    }

    public void FlyBack()
    {
        // The copy is needed because reversing in place would overwrite points before they were
        // read.
        Vector3[] temp = new Vector3[4];

        for (int a = 0; a < 4; a++)
        {
            temp[a] = TravelPoints[a];
        }


        // swap start and end
        for (int a = 0; a < 4; a++)
        {
            TravelPoints[a] = temp[3 -a];
        }
        

        StartCoroutine(FlyFlyAway(flightType.Return));

    }

    /// <summary>
    /// Flies three legs, each timed as distance divided by group speed, so the bird keeps one speed
    /// along the whole path. Only the first leg tilts it.
    /// </summary>
    IEnumerator FlyFlyAway(flightType ft)
    {
        randomAnimate = false;

        if (ft == flightType.Return)
        {
            // The facing is set before the tilt is picked, so the tilt matches the return
            // direction.
            FaceItRight(!arrivalDirection);
        }

        anim.SetBool(anim_fly, true);

        Vector3 tempEuStraight = Vector3.zero;

        if (facingRight)
        {
            tempEuStraight = euStraight;
        }
        else if (!facingRight)
        {
            tempEuStraight = leuStraight;
        }

        float t = Vector3.Distance(TravelPoints[0], TravelPoints[1]) / myBirdGroup.GetBirdSpeed();
        float tmax = t;
        while (t > 0)
        {
            // Goes from 0 to 1 as t falls. For example, tmax 2 and t 0.5 give 0.75.
            float amount = 1 - (1 / tmax) * t;
            this.transform.eulerAngles = Vector3.Lerp(euNorm, tempEuStraight, amount);
            this.transform.position = Vector3.Lerp(TravelPoints[0], TravelPoints[1], amount);
            t -= Time.deltaTime;
            yield return wfu;
        }

        // onto next block


        t = Vector3.Distance(TravelPoints[1], TravelPoints[2]) / myBirdGroup.GetBirdSpeed();
        tmax = t;
        while (t > 0)
        {
            float amount = 1 - (1 / tmax) * t;
            
            this.transform.position = Vector3.Lerp(TravelPoints[1], TravelPoints[2], amount);
            t -= Time.deltaTime;
            yield return wfu;
        }

        // onto final block

        t = Vector3.Distance(TravelPoints[2], TravelPoints[3]) / myBirdGroup.GetBirdSpeed();
        tmax = t;
        while (t > 0)
        {
            float amount = 1 - (1 / tmax) * t;

            this.transform.position = Vector3.Lerp(TravelPoints[2], TravelPoints[3], amount);
            t -= Time.deltaTime;
            yield return wfu;
        }

        // final block reached

        if (ft == flightType.Away)
        {
            // Landing refreshes the group delay, so the return is counted from the last bird to
            // land.
            myBirdGroup.ResetGroupDelay();


        }
        else if (ft == flightType.Return)
        {
            // The collider, flight flag and serial are all freed, so the bird can be touched again
            // or picked by AllBirdsFly.
            col.enabled = true;
            flightTaken = false;
            myBirdGroup.StopUse(serialNumber);
            this.transform.position = startPos;
        }

        anim.SetBool(anim_fly, false);

        this.transform.eulerAngles = euNorm;

        // After every flight the facing is flipped once more.
        if (facingRight == true)
        {
            FaceItRight(false);
        }
        else if (facingRight == false)
        {
            FaceItRight(true);
        }


        randomAnimate = true;

    }

    void FaceItRight(bool b)
    {
        facingRight = b;

        if (b)
        {
            sr.flipX = true;
        }
        else if (!b)
        {
            sr.flipX = false;
        }
    }
}
