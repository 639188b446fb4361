/*
 * Grants the game's Steam achievements and caches some of their states. Awake registers the
 * instance in _SA, and Start reads the current achievement flags. AddAchievement checks whether an
 * achievement is already unlocked before setting it, so repeated calls do nothing. After each new
 * unlock it stores stats. Every Steam call is skipped unless SteamManager is initialized.
 */
using Steamworks;
using UnityEngine;

public class SteamAchivements : MonoBehaviour
{
    public enum achivements
    {
        Skelly, TheDoor, Deity, Tablets, Wisdom
    }

    int tabletsCollectedOnSteam;
    bool allTabletsCollected;
    bool saveRequired;

    int NPCsCollectedOnSteam;
    bool allNPCsCollected;
    bool deadBuddah;

    /// <summary>
    /// Read at Start and set on unlock; DeadBuddah checks it to avoid repeat calls.
    /// </summary>
    public bool GetDeadBudda()
    {
        return deadBuddah;
    }

    public static SteamAchivements _SA;

    void Awake()
    {
        _SA = this;
    }
    void Start()
    {
        IntializeStats();
    }

    void IntializeStats()
    {
        if (SteamManager.Initialized) {
            // The stats request finishes through a callback, so the reads below use whatever stats
            // are available at this moment.
            SteamUserStats.RequestCurrentStats();
            SteamUserStats.GetAchievement("Achivement_Tablets", out allTabletsCollected);
            SteamUserStats.GetAchievement("Achivement_wisdom", out allNPCsCollected);
            SteamUserStats.GetAchievement("Achivement_SkellyBones", out deadBuddah);
        }
    }

    public void AddAchievement(achivements a)
    {
        if (SteamManager.Initialized) {
            bool temp = false;
            // Each case uses the same id string for the unlocked check and for the set call.
            switch (a) {
                case achivements.Skelly:
                    SteamUserStats.GetAchievement("Achivement_SkellyBones", out temp);
                    if (!temp) {
                        SteamUserStats.SetAchievement("Achivement_SkellyBones");
                        deadBuddah = true;
                        StoreStats();
                    }
                    break;
                case achivements.TheDoor:
                    SteamUserStats.GetAchievement("Achivement_TheDoor", out temp);
                    if (!temp) {
                        SteamUserStats.SetAchievement("Achivement_TheDoor");
                        StoreStats();
                    }

                    break;
                case achivements.Deity:
                    SteamUserStats.GetAchievement("Achivement_Deity", out temp);
                    if(!temp) {
                        SteamUserStats.SetAchievement("Achivement_Deity");
                        StoreStats();
                    }
                    break;
                case achivements.Tablets:
                    SteamUserStats.GetAchievement("Achivement_Tablets", out temp);
                    if(!temp) {
                        SteamUserStats.SetAchievement("Achivement_Tablets");
                        StoreStats();
                    }
                    break;
                case achivements.Wisdom:
                    SteamUserStats.GetAchievement("Achivement_wisdom", out temp);
                    if(!temp) {
                        SteamUserStats.SetAchievement("Achivement_wisdom");
                        StoreStats();
                    }
                    break;
            }

        }
    }

    public void StoreStats()
    {
        if (SteamManager.Initialized) {
            // Sends pending unlocks; SetAchievement on its own does not upload them.
            SteamUserStats.StoreStats();
            saveRequired = false;
        }
    }
}
