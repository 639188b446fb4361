/*
 * Handles trigger pads at a lift. An Enter pad prompts the player when the lift rests at either
 * end, and pressing X there hands the player to Shuffle, passing this pad along. ReturnFromShuffle
 * then starts the ride in the opposite direction. An Exit pad only re-enables its linked pad when
 * the player walks off it in the Normal state.
 */
using UnityEngine;

public class Pads : SoundBase 
{
    private enum padTypes
    {
        Enter,
        Exit
    }
    [SerializeField]
    private padTypes myPad;

    [SerializeField]
    LiftController lc;

    [SerializeField]
    BoxCollider2D linkedPad;

    BoxCollider2D thisPad;

    [SerializeField]
    Transform boxPos;

    void Awake()
    {
        thisPad = GetComponent<BoxCollider2D>();
    }

    /// <summary>
    /// The prompt depends on which end the lift rests at: clip 0 with RIDE UP at the bottom, clip 1
    /// with RIDE DOWN at the top. A moving lift shows nothing.
    /// </summary>
    void OnTriggerEnter2D(Collider2D c)
    {
       
        if (c.tag == "Player")
        {
            switch (myPad)
            {
                case padTypes.Enter:

                    switch (lc.GetState())
                    {
                        case LiftController.liftStates.idleDown:

                            Play(0);
                            DOCanvas._DO.FadeIn("RIDE UP");
                            DOCanvas._DO.teleport(boxPos.position);
                            break;

                        case LiftController.liftStates.idleUp:

                            Play(1);
                            DOCanvas._DO.FadeIn("RIDE DOWN");
                            DOCanvas._DO.teleport(boxPos.position);
                            break;
                    }

                    break;

                case padTypes.Exit:
                    break;
            }
        }
    }

    void OnTriggerStay2D(Collider2D c)
    {
        if (CanvasInventory._CVI.GetMenuState() == CanvasInventory.MenuStates.MenuDeactivated)
        {
            // All four checks must pass: a Player collider, X pressed this frame, the player in
            // the Normal state, and this pad not disabled by ReturnFromShuffle.
            if (c.tag == "Player" && PlayerInputs._PI.GetButtonXDown() && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal && thisPad.enabled == true)
            {
                switch (myPad)
                {
                    case padTypes.Enter:
                        // The Shuffle state blocks further X presses here, because they require
                        // Normal.
                        PlayerInfo._PI.SetState(PlayerInfo.playerStates.Shuffle);
                        CanvasInventory._CVI.SetInvetoryCanBeOpened(false);
                        DOCanvas._DO.FadeOut();

                        Shuffle._shuffle.ShuffleTowards(lc.PlayerSeatedPos.transform.position, this);

                        break;

                }
            }
        }
    }

    public void ReturnFromShuffle()
    {
        switch (myPad)
        {
            case padTypes.Enter:

                Stop(0);
                Stop(1);

                // Disabled so no second ride starts from this pad. The direction then follows the
                // resting end: idleDown rides up, idleUp rides down, and any other state starts
                // nothing.
                thisPad.enabled = false;
                switch (lc.GetState())
                {
                    case LiftController.liftStates.idleDown:
                        lc.PlayerGoingUp();
                        break;

                    case LiftController.liftStates.idleUp:
                        lc.PlayerGoingDown();
                        break;
                }

                break;
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
       
        // The fade and the sound stop run for any collider that leaves, before the Player check.
        DOCanvas._DO.FadeOut();
        Stop(0);
        Stop(1);
        if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            switch (myPad)
            {
                case padTypes.Enter:
                    break;

                case padTypes.Exit:

                    linkedPad.enabled = true;

                    break;
            }

        }
    }
}
