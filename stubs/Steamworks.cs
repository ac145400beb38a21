// Stand-in for Steam's achievement API (Steamworks SteamUserStats). The service is not rebuilt:
// it keeps the achievements it is sent and counts the stores, for the host to read.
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
            return true;
        }

        public static bool StoreStats()
        {
            statsStored++;
            return true;
        }
    }
}
