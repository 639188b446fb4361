/*
 * Moves the player into or out of a flight zone. StartFlying plays sound 0, starts a half-second
 * input delay, hands the circle collider to the player's physics, and connects the particle jets
 * on both the totem and the player. StopFlying reverses each of those steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyTotemZone : SoundBase {

	public enum flightState { notFlying, flying}
	[SerializeField]
	private CircleCollider2D flightZone = null;
	[SerializeField]
	private TotemParticleController tot = null;
	private flightState currentState;
	private bool delay=false;
	public void StartFlying()
	{
		// Only the notFlying case does anything, so calling this while already flying changes
		// nothing.
		switch (currentState) {
		case flightState.notFlying:
			Play(0);
				StartCoroutine(inputDelay(0.5f));
				rbPhysics._rb.SetFlyZone(flightZone);
				tot.ConnectTotem();
				rbPhysics._rb.GetComponent<PlayerTotemParticles>().ConnectTotem(tot.transform);
				currentState = flightState.flying;
			break;

		}
	}

	public bool isDelayed()
	{
		return delay;
	}
	public flightState GetCurrentFlightState() {
		return currentState;
	}
		IEnumerator inputDelay(float t)
		{
			delay = true;
			// Counts down in 0.1 s waits, so 0.5 keeps delay set for about five waits.
			while (t > 0) {
				t -= 0.1f;
				yield return new WaitForSeconds (0.1f);
			}
			delay = false;
		}
	public void StopFlying()
	{
		Play (1);
		rbPhysics._rb.LeaveFlyZone ();
		tot.DisconnectTotem ();
		rbPhysics._rb.GetComponent<PlayerTotemParticles> ().DisconnectTotem();
		currentState = flightState.notFlying;

	}
}
