/*
 * On each enable, copies the main camera's position and orthographic size onto the room camera.
 */
using UnityEngine;

public class CamTransFade : MonoBehaviour
{
	[SerializeField] private Camera roomCam;

	private void CamSettings(Camera c)
	{
		roomCam.transform.position = c.transform.position;
		roomCam.orthographicSize = c.orthographicSize;
	}

	private void OnEnable()
	{
		CamSettings(Camera.main);
	}
}
