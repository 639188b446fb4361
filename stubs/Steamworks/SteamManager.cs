// Stand-in for SteamManager, the Steamworks.NET helper behaviour that starts the Steam client.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    static SteamManager instance;
    bool initialized;

    /// <summary>True once a SteamManager has woken and the client started, while it lives.</summary>
    public static bool Initialized => instance != null && instance.initialized;

    void Awake()
    {
        instance = this;
        initialized = SteamAPI.Init();
    }
}
