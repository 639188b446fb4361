/*
 * Holds a lift's VacuumStatus and carries the player along it. UseLift sets INUSE, switches the
 * player's physics to lift mode and starts MotionLift. MotionLift lerps the player to the target
 * at liftSpeed, then leaves lift mode, sets ON and lets the inventory open again.
 */
using System.Collections;
using DG.Tweening;

using System.Collections.Generic;
using UnityEngine;

public class VacLift : MonoBehaviour {

    [SerializeField]
    private VacuumStatus StartState=VacuumStatus.OFF;
    [SerializeField]
    private float liftSpeed=2f;
    IEnumerator MotionLift(Transform target,Vector3 startPos)
    {

        
        Vector3 targetVec = target.position;
        // Both ends share z −1.5, so the distance and the path ignore depth.
        startPos.z = -1.5f;
        targetVec.z = -1.5f;
        float distance = Vector3.Distance(targetVec, startPos);
        
        // Ride time is distance over speed: 6 units at 2 per second takes 3 s.
        float t = distance /liftSpeed;
        float maxT = t;
        float amount = 0f;
        while (t>0)
        {
            amount = 1 - 1f / maxT * t;
        PlayerInputs._PI.transform.position=Vector3.Lerp(startPos, targetVec,amount);
            

            t -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        rbPhysics._rb.LeaveLiftMode();
        StartState = VacuumStatus.ON;
        CanvasInventory._CVI.SetInvetoryCanBeOpened(true);

    }
    public VacuumStatus GetVacuumState()
    {
        return StartState;
    }
    public  enum VacuumStatus { OFF, ON, INUSE,PoweringUp}

    public void TurnOnLift()
    {
        StartState = VacuumStatus.ON;
    }
    public void PowerUpLift()
    {
        StartState = VacuumStatus.PoweringUp;
    }
    public void UseLift(Transform target)
    {
        StartState = VacuumStatus.INUSE;
        DOCanvas._DO.FadeOut();
        rbPhysics._rb.SetVacuumLiftMode();
        StartCoroutine(MotionLift(target, PlayerInputs._PI.transform.position));
    }
   
}
