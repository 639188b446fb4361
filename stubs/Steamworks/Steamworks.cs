// Stand-in for the Steamworks API (Steamworks.NET): Steam is a platform service and is not rebuilt.
// This client always starts, and keeps achievements in memory, recording each store.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Init() => true;
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> achieved = new HashSet<string>();

        /// <summary>The achievements as last stored, and how often StoreStats ran.</summary>
        public static readonly HashSet<string> Stored = new HashSet<string>();
        public static int StoreCount { get; private set; }

        internal static void Reset()
        {
            achieved.Clear();
            Stored.Clear();
            StoreCount = 0;
        }

        public static bool RequestCurrentStats() => true;

        public static bool GetAchievement(string name, out bool achievedBefore)
        {
            achievedBefore = achieved.Contains(name);
            return true;
        }

        public static bool SetAchievement(string name)
        {
            achieved.Add(name);
            return true;
        }

        public static bool StoreStats()
        {
            StoreCount++;
            Stored.UnionWith(achieved);
            return true;
        }
    }
}
