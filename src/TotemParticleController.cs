/*
 * Drives the totem's end of the particle link. Start takes playerTarget from the player's
 * PlayerTotemParticles. Connect and disconnect toggle the bubble and jet emitters. While
 * connected, FixedUpdate turns the totem toward the player and sets the jet lifetime from the
 * distance.
 */
using UnityEngine;

public class TotemParticleController : MonoBehaviour {
	[SerializeField]
	Transform totemTarget = null;
	[SerializeField]
	private ParticleSystem jet = null;
	[SerializeField]
	private ParticleSystem bubble = null;
    private Transform playerTarget;
	float distance;
	private void Start()
	{
        // Needs rbPhysics._rb to exist and to carry PlayerTotemParticles when Start runs.
        playerTarget = rbPhysics._rb.GetComponent<PlayerTotemParticles>().playerTarget;

        
	}
	private enum totemState { Disconnected,Connected}
 
	private totemState currentTotemState;
	
	private void JetFacer()
	{
		totemTarget.LookAt (playerTarget);
		CalcDistance ();
	}
	private void CalcDistance()
	{
		distance = Vector2.Distance (totemTarget.position, playerTarget.position);
		distance = .25f*distance;
		// Lifetime rises from 0 to 0.84 as the distance goes from 0 to 4 units, and stays at 0.84
		// beyond that.
		jet.startLifetime=Mathf.Lerp(0,.84f,distance);
	}
	public void ConnectTotem()
	{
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
