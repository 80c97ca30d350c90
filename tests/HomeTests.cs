using Xunit;

public class HomeTests
{
    /// <summary>
    /// Play opens the level list; Options opens the option popup as Home shows it (tutorial and
    /// more games, no home or restart).
    /// </summary>
    [Fact]
    public void PlayAndOptionsOpenTheirScreens()
    {
        TestGame game = new TestGame();
        game.Run("click OptionButton");
        Assert.True(game.IsOpen("OptionPopup"));
        string buttons = game.Line("buttons:");
        Assert.Contains("OptionTutorialButton", buttons);
        Assert.Contains("OptionMoreButton", buttons);
        Assert.DoesNotContain("OptionHomeButton", buttons);
        Assert.DoesNotContain("OptionResetButton", buttons);
        game.Run("click OptionCloseButton");
        Assert.False(game.IsOpen("OptionPopup"));

        game.Run("click PlayButton");
        Assert.Equal("Level", game.Scene);
    }

    /// <summary>
    /// Back asks before quitting: "No" stays, "Yes" quits; with a popup up, back does not ask.
    /// </summary>
    [Fact]
    public void BackAsksBeforeQuitting()
    {
        TestGame game = new TestGame();
        game.Run("key back");
        Assert.True(game.IsOpen("ConfirmPopup"));
        Assert.Equal("ConfirmContent: Do you want to quit game?", game.Line("ConfirmContent:"));
        game.Run("click ConfirmNoButton");
        Assert.False(game.IsOpen("ConfirmPopup"));
        Assert.False(UnityEngine.Application.HasQuit);

        game.Run("click OptionButton");
        game.Run("key back");
        Assert.False(game.IsOpen("ConfirmPopup"));
        game.Run("click OptionCloseButton");

        game.Run("key back");
        Assert.Contains("[app] quit", game.Run("click ConfirmYesButton"));
        Assert.True(UnityEngine.Application.HasQuit);
    }

    /// <summary>
    /// Home signs the player in, and the leaderboard button shows the leaderboards; signed out,
    /// it does nothing.
    /// </summary>
    [Fact]
    public void TheLeaderboardShowsOnceSignedIn()
    {
        TestGame game = new TestGame();
        Assert.True(GooglePlayHelper.IsAuthenticated);
        Assert.Contains("[social] leaderboards: none", game.Run("click LeaderboardButton"));

        SceneBuilder.Set(GooglePlayGames.PlayGamesPlatform.Instance, "_authenticated", false);
        Assert.DoesNotContain("[social]", game.Run("click LeaderboardButton"));
    }

    /// <summary>
    /// Bigger is unlocked by a review: refused with a message until Classic's tutorial is done,
    /// then asked; "No" keeps it locked, "Yes" opens the store page and unlocks it.
    /// </summary>
    [Fact]
    public void BiggerIsUnlockedByAReviewAfterTheTutorial()
    {
        TestGame game = new TestGame();
        game.Run("click UnlockBiggerButton");
        Assert.True(game.IsOpen("MessagePopup"));
        Assert.Equal("MessageContent: You need play Classic Mode first", game.Line("MessageContent:"));
        Assert.False(game.IsOpen("ConfirmPopup"));
        game.Run("click MessageCloseButton");

        game.Run("click ClassicButton");
        game.Run("place 1 2");
        game.Run("click OptionButton");
        game.Run("click OptionHomeButton");
        game.Run("click ConfirmYesButton");
        Assert.Equal("Home", game.Scene);

        game.Run("click UnlockBiggerButton");
        game.Run("click ConfirmNoButton");
        Assert.False(Make7_Model.Instance.IsReview);
        Assert.Contains("no active button", game.Run("click BiggerButton"));

        game.Run("click UnlockBiggerButton");
        Assert.Contains("[url] market://details?id=com.example.make7", game.Run("click ConfirmYesButton"));
        Assert.True(Make7_Model.Instance.IsReview);
        game.Run("click BiggerButton");
        Assert.Equal("Make7_Bigger", game.Scene);
    }
}
