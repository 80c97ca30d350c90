using Xunit;
using static Make7_GameMode.Make7_GameModeId;

public class EndGameTests
{
    /// <summary>
    /// A Classic game with the given score, ended by a full board.
    /// </summary>
    private static TestGame Ended(int score)
    {
        TestGame game = new TestGame();
        game.Play(Classic);
        Make7_GameManager.Instance.CurrentMode.AddScore(score);
        game.PlaceApart(true);
        Assert.True(game.IsOpen("EndGamePopup"));
        return game;
    }

    private static int CoinsShown(TestGame game)
    {
        return int.Parse(game.Line("EndCoinText:").Substring(12));
    }

    /// <summary>
    /// The end shows the score and grants 1 to 9 coins; the leaderboard button shows the posted
    /// score; a score under 100 plays again at once, keeping the best score.
    /// </summary>
    [Fact]
    public void TheEndGrantsCoinsAndPlaysAgain()
    {
        TestGame game = Ended(99);
        Assert.Equal("EndScoreText: 99", game.Line("EndScoreText:"));
        Assert.Equal("EndBestScoreText: 99", game.Line("EndBestScoreText:"));
        Assert.InRange(CoinsShown(game), 1, 9);
        Assert.Equal(CoinsShown(game), CoinManager.Instance.Coin);
        Assert.Equal("", game.Line("DoubleCoinsMark:"));
        Assert.Contains("[social] leaderboard YOUR_CLASSIC_LEADERBOARD_ID: 1. Player 99", game.Run("click EndLeaderboardButton"));

        game.Run("click PlayAgainButton");
        Assert.False(game.IsOpen("RatingPopup"));
        Assert.Equal("Make7_Classic", game.Scene);
        Assert.Empty(Make7_Game.Instance.Matrix.FindAllNotEmpty());
        Assert.Equal("ScoreText: Score 0", game.Line("ScoreText:"));
        Assert.Equal("BestScoreText: Best 99", game.Line("BestScoreText:"));
        Assert.False(game.IsOpen("EndGamePopup"));
    }

    /// <summary>
    /// With the doubler the coins granted are twice those shown, marked x2; Home leaves the game.
    /// </summary>
    [Fact]
    public void TheDoublerDoublesTheCoinsAndHomeLeaves()
    {
        TestGame game = new TestGame();
        Make7_Model.Instance.SetDuplicate();
        game.Play(Classic);
        game.PlaceApart(true);
        Assert.Equal(2 * CoinsShown(game), CoinManager.Instance.Coin);
        Assert.Equal("DoubleCoinsMark: x2", game.Line("DoubleCoinsMark:"));

        game.Run("click EndHomeButton");
        Assert.Equal("Home", game.Scene);
        Assert.False(game.IsOpen("EndGamePopup"));
    }

    /// <summary>
    /// After a score of 100, play again asks for a rating first and keeps the ended game.
    /// </summary>
    [Fact]
    public void AScoreOfHundredAsksForARating()
    {
        TestGame game = Ended(100);
        Make7_Game ended = Make7_Game.Instance;
        game.Run("click PlayAgainButton");
        Assert.True(game.IsOpen("RatingPopup"));
        Assert.Same(ended, Make7_Game.Instance);
    }
}
