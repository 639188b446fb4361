/*
 * Drives the player's end of the totem particle link. ConnectTotem stores the totem and turns on
 * both emitters. While connected, FixedUpdate aims playerTarget at the totem and sets the jet
 * lifetime from the distance.
 */
using UnityEngine;

public class PlayerTotemParticles : MonoBehaviour {

    public Transform playerTarget;

	[SerializeField]
	private ParticleSystem jet = null;
	[SerializeField]
	private ParticleSystem bubble = null;
	[SerializeField]
	Transform totemTarget = null;
	float distance;

	private void JetFacer()
	{
		playerTarget.LookAt (totemTarget);
		CalcDistance ();
	}
	private void CalcDistance()
	{
		distance = Vector2.Distance (totemTarget.position, playerTarget.position);
		// A quarter of the distance is the Lerp factor, which is clamped to 0–1. At 2 units the
		// lifetime is 0.42, and from 4 units on it stays 0.84.
		distance = .25f*distance;
		jet.startLifetime=Mathf.Lerp(0,.84f,distance);
	}
	public void ConnectTotem(Transform t)
	{
		totemTarget = t;
		bubble.SetEmission (true);
		jet.SetEmission (true);
		currentTotemState = totemState.Connected;

	}
	public void DisconnectTotem()
	{
		currentTotemState = totemState.Disconnected;

		bubble.SetEmission (false);
		jet.SetEmission (false);
	}

	private enum totemState { Disconnected,Connected}

	private totemState currentTotemState;

	void FixedUpdate()
	{
		switch (currentTotemState) {
		case totemState.Disconnected:
			break;
		case totemState.Connected:

			JetFacer ();
			break;
		}
	}


}
