/*
 * Acts as a door that moves the player between the outside and the interior scene named by
 * sceneName. Entering the trigger in the Normal state shows the enter prompt, and leaving hides
 * it. While the player is inside the trigger, pressing X with the menu closed and no player delay
 * running goes in if that scene is not loaded, or back out if it is. Each direction disables
 * jumping, moves the audio snapshot over two seconds, starts a 1.3 second delay, fades the screen,
 * plays a sound, moves the prompt and switches the snow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorPad : SoundBase
{
	[SerializeField]
	private Transform Msgbox;

	private bool delay;

	[SerializeField]
	private string sceneName = string.Empty;

	private void OnTriggerEnter2D(Collider2D c)
	{
		if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
		{
			EnterCanvas._EC.teleport(Msgbox.position);
			EnterCanvas._EC.FadeIn();
		}
	}

	private void OnTriggerExit2D(Collider2D c)
	{
		if (c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
		{
			EnterCanvas._EC.FadeOut();
		}
	}

	private void OnTriggerStay2D(Collider2D c)
	{
		if (CanvasInventory._CVI.GetMenuState() == CanvasInventory.MenuStates.MenuDeactivated && c.tag == "Player" && PlayerInputs._PI.GetButtonXDown() && !PlayerInfo._PI.IsDelayed())
		{
			// Whether the target scene is loaded decides the direction; this block handles
			// entering.
			if (SceneManager.GetSceneByName(sceneName).isLoaded == false && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
			{
				rbPhysics._rb.SetJump(false);
				SnapShotManager._snap.Outside = false;
				SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Inside_Reading_Text_Box, 2f);
				// The delay makes IsDelayed true, which blocks repeated presses while the fade
				// runs.
				PlayerInfo._PI.StartDelay(1.3f);
				FadeCanvas._FC.SetDoorSettings(sceneName);
				FadeCanvas._FC.FadeOut();
				// Clip index 0 is played when entering and index 1 when leaving.
				Play(0);
				EnterCanvas._EC.LocateWhilstInside();
				SnowEffects._Snow.SetSnowTrigger(false);
			}

		}

		if (CanvasInventory._CVI.GetMenuState() == CanvasInventory.MenuStates.MenuDeactivated && c.tag == "Player" && PlayerInputs._PI.GetButtonXDown() && !PlayerInfo._PI.IsDelayed())
		{
			// Scene already loaded means the player is inside, so this block returns them outside
			// and turns the snow back on.
			if (SceneManager.GetSceneByName(sceneName).isLoaded == true && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal)
			{
				rbPhysics._rb.SetJump(false);
				SnapShotManager._snap.Outside = true;
				SnapShotManager._snap.Trans(SnapShotManager.SnapShotNames.Outside_Reading_Text_Box, 2f);
				PlayerInfo._PI.StartDelay(1.3f);
				FadeCanvas._FC.FadeOutFromMain();
				Play(1);
				EnterCanvas._EC.LocateRevert();
				SnowEffects._Snow.SetSnowTrigger(true);
			}

		}
	}

}
