// Stand-in for Steamworks.NET's SteamUserStats (outside code, not in this repo): no Steam service, no network; SetAchievement records the name.
// Leaderboards live here as the service would keep them: a board is made on first find, and an upload keeps the best score.

using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        // Every SetAchievement call in order, repeats included.
        public static List<string> achievementsSet = new List<string>();

        // The boards made so far (a board's handle is its place + 1) and the best score each holds.
        public static List<string> boards = new List<string>();
        public static Dictionary<string, int> bestScores = new Dictionary<string, int>();
        static readonly List<ELeaderboardSortMethod> sorts = new List<ELeaderboardSortMethod>();

        public static bool SetAchievement(string pchName)
        {
            achievementsSet.Add(pchName);
            return true;
        }

        // Asynchronous as in Steam: the LeaderboardFindResult_t comes through a CallResult at SteamAPI.RunCallbacks.
        public static SteamAPICall_t FindOrCreateLeaderboard(string pchLeaderboardName, ELeaderboardSortMethod eLeaderboardSortMethod, ELeaderboardDisplayType eLeaderboardDisplayType)
        {
            if (!boards.Contains(pchLeaderboardName))
            {
                boards.Add(pchLeaderboardName);
                sorts.Add(eLeaderboardSortMethod);
            }
            var found = new LeaderboardFindResult_t { m_hSteamLeaderboard = new SteamLeaderboard_t { m_SteamLeaderboard = (ulong)(boards.IndexOf(pchLeaderboardName) + 1) }, m_bLeaderboardFound = 1 };
            return SteamAPI.Queue(found);
        }

        // Keeps the score when asked to force it, or when it beats the board's best in the board's sort order.
        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            int place = (int)hSteamLeaderboard.m_SteamLeaderboard - 1;
            if (place < 0 || place >= boards.Count)
                return SteamAPICall_t.Invalid;
            string board = boards[place];
            bool better = !bestScores.ContainsKey(board)
                || (sorts[place] == ELeaderboardSortMethod.k_ELeaderboardSortMethodAscending ? nScore < bestScores[board] : nScore > bestScores[board]);
            if (eLeaderboardUploadScoreMethod == ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate || better)
                bestScores[board] = nScore;
            return SteamAPI.Queue(null);
        }
    }
}
