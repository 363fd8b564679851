/// <summary>
/// Posts a score to a named Steam leaderboard.
/// </summary>
public static class SteamLeaderboards
{
    public static void UpdateScore(int score, string board)
    {
    }
}
