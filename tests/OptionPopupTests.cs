/*
 * Tests the option popup inside a Classic game: which buttons it offers there, that closing it
 * leaves the same game running, and that reset and home each go through a confirm popup whose "No"
 * leaves the current state untouched.
 */
using Xunit;
using static Make7_GameMode.Make7_GameModeId;

public class OptionPopupTests
{
    /// <summary>
    /// In a game the option popup offers home, restart and close (no tutorial or more games);
    /// close goes back to the same game.
    /// </summary>
    [Fact]
    public void TheOptionPopupInAGameCloses()
    {
        TestGame game = new TestGame();
        game.Play(Classic);
        game.Run("click OptionButton");
        Assert.True(game.IsOpen("OptionPopup"));
        string buttons = game.Line("buttons:");
        Assert.Contains("OptionHomeButton, OptionResetButton, OptionCloseButton", buttons);
        Assert.DoesNotContain("OptionTutorialButton", buttons);
        Assert.DoesNotContain("OptionMoreButton", buttons);

        Make7_Game playing = Make7_Game.Instance;
        game.Run("click OptionCloseButton");
        Assert.False(game.IsOpen("OptionPopup"));
        // The same Make7_Game instance is still in place, and a drop on free slots is accepted, so
        // the game goes on after the close.
        Assert.Same(playing, Make7_Game.Instance);
        Assert.DoesNotContain("went back", game.PlaceApart());
    }

    /// <summary>
    /// Restart and home each ask first: "No" keeps the game as it is, "Yes" restarts it empty
    /// or goes home.
    /// </summary>
    [Fact]
    public void RestartAndHomeAskFirst()
    {
        TestGame game = new TestGame();
        game.Play(Classic);
        // A placed piece and 7 points make the effect of "No" and "Yes" on reset visible on the
        // board and in the score.
        game.PlaceApart();
        Make7_GameManager.Instance.CurrentMode.AddScore(7);

        game.Run("click OptionButton");
        game.Run("click OptionResetButton");
        // Choosing reset closes the option popup before the confirm popup asks.
        Assert.False(game.IsOpen("OptionPopup"));
        Assert.Equal("ConfirmContent: Do you want to reset game?", game.Line("ConfirmContent:"));
        game.Run("click ConfirmNoButton");
        Assert.False(game.IsOpen("ConfirmPopup"));
        Assert.NotEmpty(Make7_Game.Instance.Matrix.FindAllNotEmpty());
        Assert.Equal(7, Make7_GameManager.Instance.CurrentMode.Score);

        game.Run("click OptionButton");
        game.Run("click OptionResetButton");
        game.Run("click ConfirmYesButton");
        Assert.Equal("Make7_Classic", game.Scene);
        // "Yes" reloads the Classic scene with an empty board and the score back at 0.
        Assert.Empty(Make7_Game.Instance.Matrix.FindAllNotEmpty());
        Assert.Equal(0, Make7_GameManager.Instance.CurrentMode.Score);

        game.Run("click OptionButton");
        game.Run("click OptionHomeButton");
        Assert.Equal("ConfirmContent: Do you want to go home game?", game.Line("ConfirmContent:"));
        // "No" on the home prompt keeps the game scene, so the option popup must be opened again
        // to reach "Yes".
        game.Run("click ConfirmNoButton");
        Assert.Equal("Make7_Classic", game.Scene);
        game.Run("click OptionButton");
        game.Run("click OptionHomeButton");
        game.Run("click ConfirmYesButton");
        Assert.Equal("Home", game.Scene);
    }
}
