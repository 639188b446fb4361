/*
 * Acts as a call button for a lift, set in the inspector to call it up or down. A player in the
 * Normal state who enters the trigger gets a sound and a prompt at textBoxPos. This happens only
 * when the lift is idle at the end this button calls it from. Leaving the trigger stops the sound
 * and hides the prompt, and pressing X while inside calls the lift. Every handler checks the lift
 * state again, and any state other than the one that matches does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CallButtons : SoundBase
{
    enum buttons
    {
        CallLiftDown,
        CallLiftUp
    }

    [SerializeField]
    buttons LiftButton;
    [SerializeField]
    LiftController lc;

    [SerializeField]
    Transform textBoxPos;

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            switch (LiftButton)
            {
                case buttons.CallLiftDown:

                    // A down button acts only while the lift is idleUp; the idleDown case is left
                    // empty.
                    switch (lc.GetState())
                    {
                        case LiftController.liftStates.idleUp:
                            Play(0);
                            DOCanvas._DO.FadeIn("CALL DOWN");
                            DOCanvas._DO.teleport(textBoxPos.position);
                            break;

                        case LiftController.liftStates.idleDown:
                            break;
                    }

                    break;

                case buttons.CallLiftUp:

                    // An up button mirrors this and acts only while the lift is idleDown.
                    switch (lc.GetState())
                    {
                        case LiftController.liftStates.idleUp:

                            break;

                        case LiftController.liftStates.idleDown:
                            Play(0);
                            DOCanvas._DO.FadeIn("CALL UP");
                            DOCanvas._DO.teleport(textBoxPos.position);
                            break;
                    }
                    break;


            }

        }
    }

    void OnTriggerExit2D(Collider2D c)
    {


        if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {


            switch (LiftButton)
            {
                case buttons.CallLiftDown:

                    switch (lc.GetState())
                    {
                        // Leaving undoes the enter step for the same state.
                        case LiftController.liftStates.idleUp:
                            Stop(0);
                            DOCanvas._DO.FadeOut();
                            break;

                        case LiftController.liftStates.idleDown:
                            break;
                    }

                    break;

                case buttons.CallLiftUp:

                    switch (lc.GetState())
                    {
                        case LiftController.liftStates.idleUp:

                            break;

                        case LiftController.liftStates.idleDown:

                            Stop(0);
                            DOCanvas._DO.FadeOut();


                            break;
                    }

                   


                    break;


            }

        }



    }

    void OnTriggerStay2D(Collider2D c)
    {

        // The X press is checked on every physics step while the player stays inside.
        if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal && PlayerInputs._PI.GetButtonXDown())
        {
            switch (LiftButton)
            {
                case buttons.CallLiftDown:

                    switch (lc.GetState())
                    {
                        case LiftController.liftStates.idleUp:
                            

                            // The prompt is hidden, the lift is called, then the sound stops.
                            DOCanvas._DO.FadeOut();
                            lc.CallLiftDown();

                            Stop(0);
                            break;


                        case LiftController.liftStates.idleDown:

                            break;
                    }

                    break;

                case buttons.CallLiftUp:

                    switch (lc.GetState())
                    {
                        case LiftController.liftStates.idleUp:


                            break;


                        case LiftController.liftStates.idleDown:

                            DOCanvas._DO.FadeOut();
                            lc.CallLiftUp();

                            Stop(0);
                            break;
                    }
                    break;


            }


        }


    }


}
