/*
 * Carries the player up on a platform. ActivateLift stores the seat and hands the player's move to
 * the seat to Shuffle, passing this lifter. ReturnFromShuffle locks the inventory and player into
 * the seat, plays a sound and moves the platform from EndPos to TopPos. Controls come back at the
 * top.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmallPlatformLifter : SoundBase
{
    public enum States
    {
        Down,
        Up
    }
    [SerializeField]
    Transform TopPos;
    [SerializeField]
    Transform EndPos;
    States currentLiftState;

    Transform seat;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();
    

    public void ActivateLift(Transform seatPosition)
    {
        seat = seatPosition;

        Shuffle._shuffle.ShuffleTowards(seatPosition.position, this);
    }

    public void ReturnFromShuffle()
    {
        DisableControls();
        Play(0);
        StartCoroutine(rotateLift());

        
    }

    void DisableControls()
    {
        CanvasInventory._CVI.SetInvetoryCanBeOpened(false);
        rbPhysics._rb.SetFinalLift(seat);
    }

    void EnableControls()
    {
        rbPhysics._rb.LeaveFinalLift();
        CanvasInventory._CVI.SetInvetoryCanBeOpened(true);
        
    }

    bool LiftPosition()
    {
        return true;
    }

     IEnumerator rotateLift()
    {
        float amount = 0.0f;
        Vector3 vTop = TopPos.position;
        Vector3 vBottom = EndPos.position;
        // The duration equals the distance, i.e. 1 unit per second, so 3 units take 3 s.
        float t = Vector3.Distance(vTop, vBottom);
        t /= 1f;
        float tmax = t;
        // The loop runs one step after t reaches zero, when amount reaches 1 or more, and Lerp
        // clamps that value so the platform stops exactly at TopPos.
        while (amount < 1)
        {
            amount = 1 - (1 / tmax) * t;
            transform.position = Vector3.Lerp(vBottom, vTop, amount);

            if(amount >= 1)
            {
                currentLiftState = States.Up;
            }

            t -= Time.deltaTime;
            yield return wfu;
        }

        Stop(0);

        // Controls are returned only if the player is still in the FinalLifts status.
        if(rbPhysics._rb.GetEnviromentalStatus() == rbPhysics.playerEnviromentalStatus.FinalLifts)
        {
            EnableControls();
        }
        

    }
    
}
