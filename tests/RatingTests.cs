/*
 * Tests the rating prompt. AtRatingPopup ends a Classic game with 100 points and presses "Play
 * again" so the prompt opens, and each test then answers it. Showing the prompt turns
 * AllowShowRate off, and the test after a restart shows that both it and the saved review persist.
 */
using Xunit;

public class RatingTests
{
    /// <summary>
    /// A Classic game that ends with 100 points, then "Play again": the game offers the rating
    /// popup there.
    /// </summary>
    private static TestGame AtRatingPopup()
    {
        TestGame game = new TestGame();
        game.Play(Make7_GameMode.Make7_GameModeId.Classic);
        Make7_GameManager.Instance.CurrentMode.AddScore(100);
        game.PlaceApart(true);
        Assert.True(Make7_Model.Instance.AllowShowRate);
        game.Run("click PlayAgainButton");
        Assert.True(game.IsOpen("RatingPopup"));
        // Showing the prompt clears the flag at once, whichever answer comes next.
        Assert.False(Make7_Model.Instance.AllowShowRate);
        return game;
    }

    [Fact]
    public void RatingYesOpensTheStorePageAndSavesTheReview()
    {
        TestGame game = AtRatingPopup();
        string output = game.Run("click RateYesButton");
        Assert.Contains("[url] market://details?id=com.example.make7", output);
        Assert.False(game.IsOpen("RatingPopup"));
        Assert.True(Make7_Model.Instance.IsReview);

        // After a restart, both the saved review and the cleared rate flag are read back.
        game.Restart();
        Assert.True(Make7_Model.Instance.IsReview);
        Assert.False(Make7_Model.Instance.AllowShowRate);
    }

    [Fact]
    public void RatingNoOnlyHidesAndIsNotOfferedAgain()
    {
        TestGame game = AtRatingPopup();
        string output = game.Run("click RateNoButton");
        Assert.DoesNotContain("[url]", output);
        Assert.False(game.IsOpen("RatingPopup"));
        Assert.False(Make7_Model.Instance.IsReview);

        // The prompt was marked shown, so "Play again" now replays at once.
        game.Run("click PlayAgainButton");
        // The wait gives the replay time to load and shows that no rating popup comes up in the
        // meantime.
        game.Run("wait 1");
        Assert.False(game.IsOpen("RatingPopup"));
        Assert.Equal("Make7_Classic", game.Scene);
        Assert.Equal(0, Make7_GameManager.Instance.CurrentMode.Score);
    }
}
