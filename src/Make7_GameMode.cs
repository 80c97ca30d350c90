/// <summary>
/// Holds one game mode's current score and its best score, which is stored in StorageManager under
/// a key made from the mode's Id. The constructor loads the saved best and clears the score.
/// AddScore raises the score and persists any new best at once. PostScore and OpenRank send the
/// score to, or open, the Google Play leaderboard matching the mode. Both do nothing when the
/// player is not authenticated.
/// </summary>
public class Make7_GameMode {

    public enum Make7_GameModeId {
        Classic,
        Bigger,
        Bomb
    }

    /// <summary>
    /// Prefix only; GetBestScoreKey appends the enum name, e.g. "Model_BestScoreClassic", so each
    /// mode keeps its own best.
    /// </summary>
    private const string BEST_SCORE_KEY = "Model_BestScore";

    public Make7_GameMode(Make7_GameModeId id) {
        Id = id;
        // Loads with default 0, so a mode never played starts with best 0.
        BestScore = StorageManager.LoadInt(GetBestScoreKey(), 0);
        ResetData();
    }

    public Make7_GameModeId Id { get; private set; }

    public int Score { get; private set; }

    public int BestScore { get; private set; }

    public void ResetData() {
        Score = 0;
    }

    /// <summary>
    /// Example: best 50, score 48, AddScore(5) gives 53, which becomes and saves the new best;
    /// AddScore(1) from 48 would save nothing.
    /// </summary>
    public void AddScore(int score) {
        Score += score;
        if (Score > BestScore) {
            BestScore = Score;
            StorageManager.Save(GetBestScoreKey(), BestScore);
        }
    }

    /// <summary>
    /// Posts the current score, so call it before ResetData clears it.
    /// </summary>
    public void PostScore() {
        if (GooglePlayHelper.IsAuthenticated) {
            switch (Id) {
                case Make7_GameModeId.Classic:
                    // Each mode maps to its own leaderboard string; the same strings appear in
                    // OpenRank and must stay in step.
                    GooglePlayHelper.PostScore("YOUR_CLASSIC_LEADERBOARD_ID", Score, null);
                    break;

                case Make7_GameModeId.Bigger:
                    GooglePlayHelper.PostScore("YOUR_BIGGER_LEADERBOARD_ID", Score, null);
                    break;

                case Make7_GameModeId.Bomb:
                    GooglePlayHelper.PostScore("YOUR_BOMB_LEADERBOARD_ID", Score, null);
                    break;

                default:

                    break;
            }
        }
    }

    public void OpenRank() {
        if (GooglePlayHelper.IsAuthenticated) {
            switch (Id) {
                case Make7_GameModeId.Classic:
                    GooglePlayHelper.ShowLeaderboard("YOUR_CLASSIC_LEADERBOARD_ID");
                    break;

                case Make7_GameModeId.Bigger:
                    GooglePlayHelper.ShowLeaderboard("YOUR_BIGGER_LEADERBOARD_ID");
                    break;

                case Make7_GameModeId.Bomb:
                    GooglePlayHelper.ShowLeaderboard("YOUR_BOMB_LEADERBOARD_ID");
                    break;

                default:

                    break;
            }
        }
    }

    /// <summary>
    /// Concatenating the enum uses its name, so renaming an enum member orphans that mode's saved
    /// best.
    /// </summary>
    private string GetBestScoreKey() {
        return BEST_SCORE_KEY + Id;
    }
}
