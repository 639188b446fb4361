/*
 * Moves this camera after a target transform with smoothing, a horizontal look-ahead and optional
 * clamping to a min/max box. Update runs the active mode each frame: Follow clamps x, y and z,
 * FinalFollow clamps x and z but pins y, and Free leaves the camera still. Start locks the cursor
 * and, when save data is loaded, places the camera at the saved player position in Free mode. The
 * first LateUpdate then reseeds the tracking state and switches to Follow. Without loaded data the
 * mode starts as Follow, the enum's first value.
 */
using UnityEngine;

#pragma warning disable 618
public class Camera2DFollow : MonoBehaviour
{
	public Transform target;
	public float damping = 1;
	public float lookAheadFactor = 3;
	public float lookAheadReturnSpeed = 0.5f;
	public float lookAheadMoveThreshold = 0.1f;

	/// <summary>
	/// Depth gap between camera and target, measured in Start and reapplied every frame so the
	/// camera keeps its z distance.
	/// </summary>
	private float m_OffsetZ;
	private Vector3 m_LastTargetPosition;
	private Vector3 m_CurrentVelocity;
	private Vector3 m_LookAheadPos;


	[SerializeField] private Vector3 minCamPos;
	// The minimum camera movement x,y,z values
	[SerializeField] private Vector3 maxCamPos;
	// The maximum camera movement x,y,z values
	[SerializeField] private bool clampIt = true;
	// Allows clamping to be toggled

	private CameraModes currentMode;
	// Camera is a State-Machine

	private enum CameraModes
	{
		Follow,
		FinalFollow,
		Free
	}

	/// <summary>
	/// Only the y of the lower corner comes from the argument; x is kept and z is forced to -30, so
	/// min (5, 8, 0) with an old min x of 2 becomes (2, 8, -30).
	/// </summary>
	public void SetNewClamp(Vector3 min)
	{
		min.z = -30;
		min.x = minCamPos.x;
		minCamPos = min;
	}

	public void FreeMode()
	{
		currentMode = CameraModes.Free;
	}

	public void Clamp(bool b)
	{
		clampIt = b;
	}

	public void FollowMode()
	{
		m_LastTargetPosition = target.position;
		currentMode = CameraModes.Follow;
	}

	public void FinalFollowMode()
	{
		// Seeds the last position from the target, as FollowMode does, so the first frame sees
		// no false move.
		m_LastTargetPosition = target.position;
		currentMode = CameraModes.FinalFollow;
	}

	private bool loading;

	private void Start()
	{
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;

		if (SaveLoad.dataLoaded == true) // IF a loading mode
		{
			transform.position = new Vector3(SaveLoad.playerPosition.x, SaveLoad.playerPosition.y, -30);
			currentMode = CameraModes.Free;
			loading = true;
		}

		if (PlayerInfo._PI != null) // if the player is in the scene, then set the target to be it
		{
			target = PlayerInfo._PI.transform;
		}

		m_LastTargetPosition = target.position;
		// Taken after any loaded position is applied, so a loaded camera keeps z at -30 minus the
		// target's z.
		m_OffsetZ = (transform.position - target.position).z;
		// Detaches the camera, so a parent's movement no longer carries it and only this script
		// positions it.
		transform.parent = null;
	}

	private void LateUpdate()
	{
		// Runs once after a load: reseeds the last position and z offset from the target, then
		// hands over to Follow.
		if (loading == true && currentMode == CameraModes.Free)
		{
			m_LastTargetPosition = target.position;
			m_OffsetZ = (transform.position - target.position).z;
			loading = false;
			currentMode = CameraModes.Follow;
		}
	}

	private void FinalFollow()
	{
		float xMoveDelta = (target.position - m_LastTargetPosition).x;

		// A horizontal step larger than the threshold snaps the look-ahead to lookAheadFactor
		// units that way, so with the defaults a 0.2 step right gives (3, 0, 0); smaller steps let
		// it drift back to zero at lookAheadReturnSpeed units per second.
		bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

		if (updateLookAheadTarget)
		{
			m_LookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);
		}
		else
		{
			m_LookAheadPos = Vector3.MoveTowards(m_LookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);
		}

		Vector3 aheadTargetPos = target.position + m_LookAheadPos + Vector3.forward * m_OffsetZ;
		// SmoothDamp keeps its velocity in m_CurrentVelocity between frames; damping is roughly
		// the time taken to reach the goal.
		Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref m_CurrentVelocity, damping);

		if (clampIt == true)
		{
			newPos.x = Mathf.Clamp(newPos.x, minCamPos.x, maxCamPos.x);
			// Unlike follow, y is pinned to the minimum clamp y rather than clamped, so the camera
			// holds one height.
			newPos.y = minCamPos.y;
			newPos.z = Mathf.Clamp(newPos.z, minCamPos.z, maxCamPos.z);
		}

		transform.position = newPos;
		m_LastTargetPosition = target.position;
	}


	private void follow()
	{
		float xMoveDelta = (target.position - m_LastTargetPosition).x;

		bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

		if (updateLookAheadTarget)
		{
			m_LookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);
		}
		else
		{
			m_LookAheadPos = Vector3.MoveTowards(m_LookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);
		}

		Vector3 aheadTargetPos = target.position + m_LookAheadPos + Vector3.forward * m_OffsetZ;
		Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref m_CurrentVelocity, damping);

		if (clampIt == true)
		{
			newPos.x = Mathf.Clamp(newPos.x, minCamPos.x, maxCamPos.x);
			newPos.y = Mathf.Clamp(newPos.y, minCamPos.y, maxCamPos.y);
			newPos.z = Mathf.Clamp(newPos.z, minCamPos.z, maxCamPos.z);
		}

		transform.position = newPos;
		// Stored after moving, so the next frame's delta covers exactly one frame of target
		// motion.
		m_LastTargetPosition = target.position;
	}

	private void Update()
	{
		switch (currentMode)
		{
			case CameraModes.Follow:
				follow();
				break;
			case CameraModes.Free:
				break;
			case CameraModes.FinalFollow:
				FinalFollow();
				break;
		}
	}
}
