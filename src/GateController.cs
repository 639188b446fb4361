/*
 * Slides a lift gate between its start local position and a point 0.321 units higher. Awake
 * records both positions and puts a bottom gate at the raised end. ShutGate and OpenGate play a
 * sound and animate over 0.5 s, with waitDoors true during the move so IsLiftWaiting can hold the
 * lift. ForceGatePosition jumps straight to either end; open is endPos and shut is startPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GateController : SoundBase
{

    public enum state
    {
        open,
        shut
    }

    enum gateType
    {
        TopGate,
        BottomGate
    }

    Vector3 startPos;
    Vector3 endPos;


    [SerializeField]
    LiftController lc;

    [SerializeField]
    gateType gate;

    bool waitDoors;

    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    void Initalize()
    {
        startPos = this.transform.localPosition;
        endPos = startPos;
        // static counted start and end pos
        endPos.y = endPos.y + 0.321f;


        // reset to end if the bottom gate.
        if(gate == gateType.BottomGate)
        {
            this.transform.localPosition = endPos;
        }
    }

    void Awake()
    {

        Initalize();

    }

    
    public void ShutGate()
    {
        Play(0);

        StartCoroutine(timer(0.5f, state.shut));
    }

    public void OpenGate()
    {

        Play(1);
        StartCoroutine(timer(0.5f, state.open));
    }

    public bool IsLiftWaiting()
    {
        return waitDoors;
    }

    public void ForceGatePosition(state direction)
    {
        Vector3 target = Vector3.zero;

        switch (direction)
        {
            case state.open:
                target = endPos;
                break;

            case state.shut:
                target = startPos;
                break;
        }


        this.transform.localPosition = target;
    }


    IEnumerator timer(float t, state headed)
    {
        float tmax = t;

        waitDoors = true;

        while (t > 0)
        {
            float amount = -1f;


            switch (headed)
            {
                case state.open:
                    amount = 1 - (1 / tmax) * t;
                    break;

                case state.shut:
                    // Shut runs amount from 1 down to 0, the reverse of open. At t = 0.25 of 0.5
                    // both give 0.5.
                    amount = (1 / tmax) * t;
                    break;
            }


            this.transform.localPosition = Vector3.Lerp(startPos, endPos, amount);
            t -= Time.deltaTime;

            yield return wfu;
        }

        // The flag clears only after the last step of the move.
        waitDoors = false;




    }
}
