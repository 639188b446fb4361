/*
 * Enables the reflection camera and projection while a Player-tagged collider in the Normal state
 * is inside this 2D trigger, and disables them when it leaves.
 */
using UnityEngine;

public class ReflectionGrid : MonoBehaviour {

[SerializeField]
private Camera reflectionCams;
[SerializeField]
private GameObject projection;

private Collider2D zone;

// Use this for initialization
void Start () {
zone = GetComponent<Collider2D>();
// At quality level 0 the trigger is switched off, so neither callback fires.
if (QualitySettings.GetQualityLevel() == 0)
zone.enabled = false;
}

private void OnTriggerEnter2D ( Collider2D c )
{
if ( c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal ) {
reflectionCams.enabled = true;
projection.SetActive(true);
}
}

private void OnTriggerExit2D ( Collider2D c )
{
// The state is checked on exit too, so a player leaving in another state leaves the reflection on.
if ( c.tag == "Player" && PlayerInfo._PI.GetState() == PlayerInfo.playerStates.Normal ) {
reflectionCams.enabled = false;
projection.SetActive(false);
}
}

}
