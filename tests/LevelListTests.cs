using Xunit;

public class LevelListTests
{
    /// <summary>
    /// Classic is open, Bigger and Bomb are locked with their prices; an unlock with enough coins
    /// takes the price, opens the mode and is kept across a restart.
    /// </summary>
    [Fact]
    public void AModeIsUnlockedWithCoinsForGood()
    {
        TestGame game = new TestGame();
        CoinManager.Instance.Add(60);
        game.Run("click PlayButton");
        Assert.Equal("ModeNameText: Classic Mode", game.Line("ModeNameText:"));
        Assert.Equal("PriceText: 50 coins", game.Line("PriceText:"));
        Assert.Contains("PlayModeButton, UnlockModeButton#1, UnlockModeButton#2", game.Line("buttons:"));

        game.Run("click UnlockModeButton#1");
        Assert.Equal("ConfirmContent: Do you want to unlock Bigger Mode with 50 COIN?", game.Line("ConfirmContent:"));
        game.Run("click ConfirmYesButton");
        Assert.Equal(10, CoinManager.Instance.Coin);
        Assert.Equal("MessageContent: Bigger Mode has successfully unlocked!", game.Line("MessageContent:"));
        Assert.Contains("PlayModeButton#1, PlayModeButton#2, UnlockModeButton", game.Line("buttons:"));

        game.Restart();
        game.Run("click PlayButton");
        Assert.Equal("coins: 10", game.Line("coins:"));
        Assert.Contains("PlayModeButton#1, PlayModeButton#2, UnlockModeButton", game.Line("buttons:"));
    }

    /// <summary>
    /// With too few coins the unlock shows the no-coin popup and changes nothing; "No" does
    /// nothing either.
    /// </summary>
    [Fact]
    public void TooFewCoinsUnlockNothing()
    {
        TestGame game = new TestGame();
        CoinManager.Instance.Add(149);
        game.Run("click PlayButton");
        game.Run("click UnlockModeButton#2");
        game.Run("click ConfirmNoButton");
        Assert.False(game.IsOpen("NoCoinPopup"));
        game.Run("click UnlockModeButton#2");
        game.Run("click ConfirmYesButton");
        Assert.True(game.IsOpen("NoCoinPopup"));
        Assert.Equal(149, CoinManager.Instance.Coin);
        Assert.False(LevelMananger.Instance.HasUnlock(2));
        Assert.Contains("UnlockModeButton#2", game.Line("buttons:"));
    }

    /// <summary>
    /// An unlocked mode other than Classic is refused until Classic's tutorial is done.
    /// </summary>
    [Fact]
    public void OtherModesWaitForTheTutorial()
    {
        TestGame game = new TestGame();
        LevelMananger.Instance.UnLock(2);
        game.Run("click PlayButton");
        game.Run("click PlayModeButton#2");
        Assert.Equal("Level", game.Scene);
        Assert.Equal("MessageContent: You need play CLASSIC mode first!", game.Line("MessageContent:"));
        game.Run("click MessageCloseButton");

        Make7_Model.Instance.SetShowTutorial();
        game.Run("click PlayModeButton#2");
        Assert.Equal("Make7_Boom", game.Scene);
    }

    /// <summary>
    /// The rate gift gives 20 coins (with the get-coin popup) once; it is gone on the next visit
    /// and after a restart.
    /// </summary>
    [Fact]
    public void TheRateGiftGivesTwentyCoinsOnce()
    {
        TestGame game = new TestGame();
        game.Run("click PlayButton");
        game.Run("click RateGiftButton");
        Assert.Equal(20, CoinManager.Instance.Coin);
        Assert.Equal("GetCoinText: +20", game.Line("GetCoinText:"));
        Assert.DoesNotContain("RateGiftButton", game.Line("buttons:"));

        game.Run("click HomeButton");
        Assert.Equal("Home", game.Scene);
        game.Run("click PlayButton");
        Assert.DoesNotContain("RateGiftButton", game.Line("buttons:"));
        game.Restart();
        game.Run("click PlayButton");
        Assert.DoesNotContain("RateGiftButton", game.Line("buttons:"));
        Assert.Equal(20, CoinManager.Instance.Coin);
    }
}
