/*
 * Animates a lift by scaling a cable's Y axis and snapping the cage to the cable's bottom
 * transform, shutting the gate at one end before travel and opening the gate at the other on
 * arrival. Callers start a ride through the CallLift or PlayerGoing methods, which set a going
 * state and run the rotateLift coroutine. That coroutine calls LiftPosition once per fixed update
 * until a scale limit is reached, then settles into idleUp or idleDown. Rides the player starts
 * save their destination under liftNumber, and Start restores that through ForceLiftIntoPosition.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LiftController : SoundBase
{
    /// <summary>
    /// The going states are set just before rotateLift starts, and the coroutine replaces them with
    /// the matching idle state when it finishes.
    /// </summary>
    public enum liftStates
    {
        DEFAULT = 0,
        idleUp,
        idleDown,
        goingUp,
        goingDown
    }

    [SerializeField]
    private Transform CableBottom;
    [SerializeField]
    private GameObject Cable;
    [SerializeField]
    private GameObject Cage;
    [SerializeField]
    private GameObject Cog;
    [SerializeField]
    private BoxCollider2D NoPlayerZone;
    [SerializeField]
    private float liftSpeed;
    /// <summary>
    /// A shorter cable puts the cage higher, so cableMinYScale is the top stop and cableMaxYScale
    /// is the bottom stop.
    /// </summary>
    [SerializeField]
    private float cableMinYScale;
    [SerializeField]
    private float cableMaxYScale;
    [SerializeField]
    private int liftNumber;

    public static LiftController _lc;

    public GameObject PlayerSeatedPos;

    /// <summary>
    /// Starts at the bottom; Start replaces this only when the save returns idleUp or idleDown.
    /// </summary>
    liftStates currentLiftState = liftStates.idleDown;

    [SerializeField]
    GateController GCTop;
    [SerializeField]
    GateController GCBottom;



    /// <summary>
    /// Jumps straight to an idle end with no animation, sound or gate motion: the cable scale is
    /// set to the stop, the cage is placed at CableBottom, and both gates are forced. Going states
    /// fall through the switch and only overwrite currentLiftState.
    /// </summary>
    void ForceLiftIntoPosition(liftStates pos)
    {
        currentLiftState = pos;

        switch (pos)
        {
            case liftStates.idleUp:
                
                Cable.transform.localScale = new Vector3(Cable.transform.localScale.x, cableMinYScale, Cable.transform.localScale.z);
                // The cage is placed after the scale is written, so it reads CableBottom's
                // position after that change.
                Cage.transform.position = CableBottom.transform.position;

                // At the top, the top gate is open and the bottom gate is shut; idleDown mirrors
                // this.
                GCTop.ForceGatePosition(GateController.state.open);
                GCBottom.ForceGatePosition(GateController.state.shut);
                break;

            case liftStates.idleDown:

                Cable.transform.localScale = new Vector3(Cable.transform.localScale.x, cableMaxYScale, Cable.transform.localScale.z);
                Cage.transform.position = CableBottom.transform.position;


                GCTop.ForceGatePosition(GateController.state.shut);
                GCBottom.ForceGatePosition(GateController.state.open);
                break;
        }
    }

    // Use this for initialization
    void Start ()
    {

        // Only the two idle states are restored; any other saved value leaves the default bottom
        // position and its scene layout untouched. Restored in Start, once every gate's Awake has
        // taken its shut and open positions.
        switch (SaveLoad.LoadLiftState(liftNumber))
        {
            case liftStates.idleUp:
                ForceLiftIntoPosition(liftStates.idleUp);
                break;
            case liftStates.idleDown:
                ForceLiftIntoPosition(liftStates.idleDown);
                break;
        }

        // The zone is enabled only while a ride is under way, so it starts off whatever state was
        // loaded.
        NoPlayerZone.enabled = false;
    }

    public liftStates GetState()
    {
        return currentLiftState;
    }
    /// <summary>
    /// Each call moves the scale by liftSpeed/2 per second of deltaTime. If the step would reach or
    /// pass the stop, it is not applied, and the block below clamps the scale to the stop instead.
    /// Example: liftSpeed 2, deltaTime 0.02, min 1. A scale of 1.05 becomes 1.03 and the call
    /// returns false. Later, 1.01 - 0.02 = 0.99 fails the check, so the scale is set to exactly 1
    /// and the call returns true.
    /// </summary>
    bool LiftPosition() //returns true if lift arrived at destination
    {
        bool destinationReached = true;

        Vector2 cableScale = Cable.transform.localScale;

        switch(currentLiftState)
        {
            case liftStates.goingUp:
                //decrease the cable's Y scale
                cableScale.y -= (liftSpeed/2) * Time.deltaTime;

                if (cableScale.y > cableMinYScale)
                {
                    Cable.transform.localScale = cableScale;

                    Cage.transform.position = CableBottom.transform.position;
                    destinationReached = false;
                }

                break;

            case liftStates.goingDown:

                //increase cable's Y scale
                cableScale.y += (liftSpeed/2) * Time.deltaTime;

                if (cableScale.y < cableMaxYScale)
                {
                    Cable.transform.localScale = cableScale;

                    Cage.transform.position = CableBottom.transform.position;
                    destinationReached = false;
                }

                break;
        }

        // Also reached when the state is not a going state: destinationReached stays true and the
        // current scale is written back unchanged.
        if (destinationReached)
        {
            switch (currentLiftState)
            {
                case liftStates.goingUp:
                    cableScale.y = cableMinYScale;
                    break;

                case liftStates.goingDown:
                    cableScale.y = cableMaxYScale;
                    break;
            }

            Cable.transform.localScale = cableScale;

            Cage.transform.position = CableBottom.transform.position;
        }

        

        return destinationReached;
    }

    /// <summary>
    /// Shuts the gate at the departure end. On each fixed update, it moves the cable and spins the
    /// cog while that gate's IsLiftWaiting returns false. Once LiftPosition reports arrival, it
    /// opens the gate at the arrival end and clears NoPlayerZone.
    /// </summary>
    IEnumerator rotateLift()
    {
        bool destinationReached = false;
        GateController currentShutter = null;

        // SHUTS GATES WHEN RECALLED

        switch (currentLiftState)
        {
            case liftStates.goingUp:
                GCBottom.ShutGate();
                currentShutter = GCBottom;
                break;

            case liftStates.goingDown:

                GCTop.ShutGate();
                currentShutter = GCTop;

                break;
        }

        while (destinationReached == false)
        {

            if (currentShutter.IsLiftWaiting() == false)
            {
                // Play and unmute run on every moving step; the stop and mute below run only on
                // the arrival step.
                Play(0);
                Mute(0, false);
                switch (currentLiftState)
                {
                    case liftStates.goingUp:

                        // The cog turns liftSpeed degrees per second, forward going up and back
                        // going down, while the cable scale changes at half that rate.
                        Cog.transform.Rotate(Vector3.forward, liftSpeed * Time.deltaTime);
                        destinationReached = LiftPosition();

                        if (destinationReached == true)
                        {
                            currentLiftState = liftStates.idleUp;
                            Stop(0);
                            Mute(0, true);
                        }

                        break;

                    case liftStates.goingDown:

                        Cog.transform.Rotate(Vector3.back, liftSpeed * Time.deltaTime);
                        destinationReached = LiftPosition();

                        if (destinationReached == true)
                        {
                            currentLiftState = liftStates.idleDown;
                            Stop(0);
                            Mute(0, true);
                        }

                        break;
                }
            }
                
            //wait for next frame
            yield return new WaitForFixedUpdate();
        }



        //// opens the gates 
        switch (currentLiftState)
        {
            case liftStates.idleUp:
                GCTop.OpenGate();
                break;

            case liftStates.idleDown:
                GCBottom.OpenGate();
                break;
        }

        NoPlayerZone.enabled = false;

        // Controls are handed back only when rbPhysics reports the player as InLift; otherwise the
        // player's mode is left as it is.
        if (rbPhysics._rb.GetEnviromentalStatus() == rbPhysics.playerEnviromentalStatus.InLift)
        {
            EnableControls();
        }
    }

    /// <summary>
    /// Recalls the lift without touching the player's controls or the save, unlike PlayerGoingDown.
    /// </summary>
    public void CallLiftDown()
    {
        currentLiftState = liftStates.goingDown;
        NoPlayerZone.enabled = true;

        StartCoroutine(rotateLift());
    }

    public void CallLiftUp()
    {
        currentLiftState = liftStates.goingUp;
        NoPlayerZone.enabled = true;

        StartCoroutine(rotateLift());
    }

    /// <summary>
    /// Records this lift in _lc before switching the player body into lift mode.
    /// </summary>
    void DisableControls()
    {
        _lc = this;
        rbPhysics._rb.SetLiftMode();
    }

    void EnableControls()
    {
        rbPhysics._rb.LeaveLiftMode();
        CanvasInventory._CVI.SetInvetoryCanBeOpened(true);
    }

    /// <summary>
    /// The destination is saved before the ride starts, so the save already holds idleUp while the
    /// lift is still travelling.
    /// </summary>
    public void PlayerGoingUp()
    {
        DisableControls();
        SaveLoad.SaveLiftPosition(liftNumber, liftStates.idleUp);
        currentLiftState = liftStates.goingUp;
        NoPlayerZone.enabled = true;

        StartCoroutine(rotateLift());
    }

    public void PlayerGoingDown()
    {
        DisableControls();
        SaveLoad.SaveLiftPosition(liftNumber, liftStates.idleDown);
        currentLiftState = liftStates.goingDown;
        NoPlayerZone.enabled = true;

        StartCoroutine(rotateLift());
    }
}
