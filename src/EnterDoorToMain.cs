using UnityEngine;


public class EnterDoorToMain : SoundBase
{
    [SerializeField]
    Transform msgPos;

    void OnTriggerEnter2D(Collider2D c)
    {
        // Only the player shows or hides the entry prompt.
        if (c.tag == "Player")
        {
           

            EnterCanvas._EC.teleport(msgPos.position);
            EnterCanvas._EC.FadeIn();            
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if (c.tag == "Player")
        {
            EnterCanvas._EC.FadeOut();
        }
    }

    void OnTriggerStay2D(Collider2D c)
    {
        // Entering needs the X press and a GameOn state, so nothing happens while paused, and
        // not the entry delay, as at the other doors.
        if (c.tag == "Player" && PlayerInputs._PI.GetButtonXDown() &&  (PauseMenu._PM.GetGameState() == PauseMenu.gameStates.GameOn) && !PlayerInfo._PI.IsDelayed())
        {                     

            // Jump is turned off before the fade so the player cannot act during the entry delay.
            rbPhysics._rb.SetJump(false);                      

            SnapShotManager._snap.Outside = true;
            SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside_Reading_Text_Box, 2f);

            PlayerInfo._PI.StartDelay(1.3f);
            FadeCanvas._FC.FadeOutIntro();

            

            Play(1);


        }
    }
}
