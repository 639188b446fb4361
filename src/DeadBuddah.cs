/*
 * When a Player-tagged collider enters, disables the box collider and grants the Skelly
 * achievement unless Steam already records it.
 */
using UnityEngine;

public class DeadBuddah : MonoBehaviour
{
    [SerializeField]
    BoxCollider2D box;

    private void OnTriggerEnter2D(Collider2D c)
    {
        if(c.tag == "Player") {
            box.enabled = false;
            if(SteamManager.Initialized && !SteamAchivements._SA.GetDeadBudda()) {
                SteamAchivements._SA.AddAchievement(SteamAchivements.achivements.Skelly);
            }
        }
    }
}
