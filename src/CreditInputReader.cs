using UnityEngine;

public class CreditInputReader : MonoBehaviour
{
	public static CreditInputReader _cred;
	private bool allowinput;
	[SerializeField] private Animator anim;
	private int credCode = Animator.StringToHash("CreditsOver");

	/// <summary>
	/// Clears the door canvas, the save, the player and the sound before the credits run. The
	/// snapshot switch uses time 0, so it is immediate.
	/// </summary>
	private void Awake()
	{
		DOCanvas.Destroy(DOCanvas._DO.gameObject); // destory the DoorTeleportation Canvas GameObject
		_cred = this; // set the static reference
		SaveLoad.RESET(); // Wipe the save game.
		Destroy(rbPhysics._rb.gameObject); // Destroy the Player GameObject
		SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.End_Of_Game, 0); // Switch to the end of game Sound Snapshot immediately
	}

	public void AllowInput() // called from animation
	{
		allowinput = true;
	}

	private void Update()
	{
		if (allowinput == true) // wait for animation to call allowinput event
		{
			if (PlayerInputs._PI.GetButtonXDown() || Input.anyKeyDown)
			{
				// Cleared first so a held key triggers the exit only once.
				allowinput = false;
				SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside, 3f); // Transition to outside Sound Snapshot at a speed of 3
				anim.SetBool(credCode, true); // animation event looked at to move the player off the screen
			}
		}
	}
}
