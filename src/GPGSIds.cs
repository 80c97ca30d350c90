/// <summary>
/// Holds the leaderboard ID strings for the bigger, boom and classic game modes.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_bigger_mode = "LEADERBOARD_BIGGER_MODE_ID";
    public const string leaderboard_boom_mode = "LEADERBOARD_BOOM_MODE_ID";
    public const string leaderboard_classic_mode = "LEADERBOARD_CLASSIC_MODE_ID";
}
