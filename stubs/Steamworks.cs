// Stand-in for Steam's achievement API (Steamworks SteamUserStats). The service is not rebuilt:
// no Steam client runs here, so every call answers false; it keeps the achievements it is sent
// and counts the stores, for the host to read.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        public static readonly List<string> achievementsSet = new List<string>();
        public static int statsStored;

        public static bool SetAchievement(string name)
        {
            achievementsSet.Add(name);
            return false;
        }

        public static bool StoreStats()
        {
            statsStored++;
            return false;
        }
    }
}
