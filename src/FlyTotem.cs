/*
 * Acts as a trigger zone for starting a flight. When the player enters in Normal state it plays
 * sound 0 and shows the "FLIGHT" prompt at msgBox, and leaving stops the sound and hides the
 * prompt.
 */
using UnityEngine;

public class FlyTotem : SoundBase
{
    [SerializeField]
    private BoxCollider2D activation;
    [SerializeField]
    private FlyTotemZone ftz; //Control of the flight
    [SerializeField]
    private Transform msgBox;

    /// <summary>
    /// Polls X on each physics step while the player overlaps the zone, and hands off to
    /// FlyTotemZone to fly.
    /// </summary>
    void OnTriggerStay2D(Collider2D c)
    {
        if (PlayerInputs._PI.GetButtonXDown() && c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            Stop(0);
            ftz.StartFlying();
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            Play(0);
            DOCanvas._DO.FadeIn("FLIGHT");
            DOCanvas._DO.teleport(msgBox.position);

        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            Stop(0);
            DOCanvas._DO.FadeOut();
        }
    }
    
}
