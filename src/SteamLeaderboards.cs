using Steamworks;

/// <summary>
/// Posts a score to a named Steam leaderboard. Steam finds the board (making it, highest score
/// first, if it is new) and the score is uploaded when that result comes back, which is at the
/// next SteamAPI.RunCallbacks. Steam keeps only the board's best score.
/// </summary>
public static class SteamLeaderboards
{
    public static void UpdateScore(int score, string board)
    {
        SteamAPICall_t find = SteamUserStats.FindOrCreateLeaderboard(board, ELeaderboardSortMethod.k_ELeaderboardSortMethodDescending, ELeaderboardDisplayType.k_ELeaderboardDisplayTypeNumeric);
        CallResult<LeaderboardFindResult_t> found = CallResult<LeaderboardFindResult_t>.Create((result, ioFailure) =>
        {
            if (!ioFailure && result.m_bLeaderboardFound != 0)
            {
                SteamUserStats.UploadLeaderboardScore(result.m_hSteamLeaderboard, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, score, null, 0);
            }
        });
        found.Set(find);
    }
}
