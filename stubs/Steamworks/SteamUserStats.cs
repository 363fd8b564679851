// Stand-in for Steamworks.NET's SteamUserStats (outside code, not in this repo): no Steam service, no network; SetAchievement records the name.

using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        // Every SetAchievement call in order, repeats included.
        public static List<string> achievementsSet = new List<string>();

        public static bool SetAchievement(string pchName)
        {
            achievementsSet.Add(pchName);
            return true;
        }
    }
}
