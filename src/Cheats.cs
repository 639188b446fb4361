using UnityEngine;

/// <summary>
/// Debug buttons are drawn at the right screen edge, stacked 100 pixels apart.
/// </summary>
public class Cheats : MonoBehaviour
{
	private bool allArchesDiscovered;
	private bool allTabletsCollected;
	private bool allTabletsPlaced;

	private void OnGUI()
	{
		MapCheats();
		TabletCheats();
	}

	private void TabletCheats()
	{
		// The top-right tablet button steps through collect, then place, then teleport.
		if (allTabletsCollected == false && allTabletsPlaced == false) // colelct all)
		{
			if (GUI.Button(new Rect(Screen.width - 100, 100, 100, 100), "Collect\nAll Tablets"))
			{
				allTabletsCollected = true;
				// Marks tablet slots 0 to 5.
				for (int i = 0; i < 6; i++)
				{
					TabletManager._tm.tabletsByPos[i] = true; // allows all tablets to be in placeable states.
				}
			}
		}
		else if (allTabletsCollected == true && allTabletsPlaced == false) // if we have already collected all tablets, Place all of them
		{
			if (GUI.Button(new Rect(Screen.width - 100, 100, 100, 100), "Place\nAll Tablets"))
			{
				allTabletsPlaced = true;
				// DEBUG_Tablet is called once for each of the six tablets.
				for (int i = 0; i < 6; i++)
				{
					DoorMasterControl._DMC.DEBUG_Tablet();
				}
			}
		}
		else if (allTabletsCollected == true && allTabletsPlaced == true) //teleport to the doormaster control
		{
			if (GUI.Button(new Rect(Screen.width - 100, 100, 100, 100), "Teleport\nTo Big Door"))
			{
				PlayerInfo._PI.transform.position = DoorMasterControl._DMC.transform.position;
			}
		}

		// This button is always shown. It moves the player to the big door before opening it.
		if (GUI.Button(new Rect(Screen.width - 100, 200, 100, 100), "Open bigDoor"))
		{
			PlayerInfo._PI.transform.position = DoorMasterControl._DMC.transform.position;
			DoorMasterControl._DMC.OpenBigDoor();
		}
	}

	private void MapCheats()
	{
		if (allArchesDiscovered == false) // discover all
		{
			if (GUI.Button(new Rect(Screen.width - 100, 0, 100, 100), "Discover\nAll Arches"))
			{
				allArchesDiscovered = true;
				CanvasInventory._CVI.DEBUG_AllArches();
			}
		}
		else if (allArchesDiscovered == true) // If all discovered
		{
			if (GUI.Button(new Rect(Screen.width - 100, 0, 100, 100), "Map"))
			{
				// Only offered once all arches are discovered.
				MapControl._MC.OpenMap(0);
			}
		}
	}
}
