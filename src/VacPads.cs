/*
 * Boarding pad that reacts only while its lift is ON and the player is in the Normal state.
 * Entering shows a RIDE prompt with sound 0, and leaving hides it. Pressing X inside with the menu
 * closed locks the inventory, snaps the player onto the pad and starts the ride.
 */
using DG.Tweening;

using UnityEngine;

public class VacPads : SoundBase {

    [SerializeField]
    private VacLift vac = null;
    [SerializeField]
    private Transform textBoxPos=null;
    [SerializeField]
    private Transform Destination=null;
	private void OnTriggerEnter2D(Collider2D c)
	{
        if (vac.GetVacuumState() == VacLift.VacuumStatus.ON && c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            Play(0);
            DOCanvas._DO.FadeIn("RIDE  ");
            DOCanvas._DO.teleport(textBoxPos.position);

        }
	}
    private void OnTriggerExit2D(Collider2D c)
    {
        if (vac.GetVacuumState() == VacLift.VacuumStatus.ON && c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
        {
            Stop(0);
            DOCanvas._DO.FadeOut();
        }
    }

    private void OnTriggerStay2D(Collider2D c)
	{

		// UseLift sets INUSE, so the ride can't start again until MotionLift sets ON.
		if(vac.GetVacuumState()==VacLift.VacuumStatus.ON&&CanvasInventory._CVI.GetMenuState()==CanvasInventory.MenuStates.MenuDeactivated&&c.tag=="Player"&&PlayerInputs._PI.GetButtonXDown()&&PlayerInfo._PI.GetState()==PlayerInfo.playerStates.Normal)
        {
            Stop(0);
            CanvasInventory._CVI.SetInvetoryCanBeOpened(false);
            PlayerInputs._PI.transform.position = transform.position;
            vac.UseLift(Destination);
        }

	}



}
