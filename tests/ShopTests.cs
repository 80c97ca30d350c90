using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    private static void Buy(TestGame game, string button)
    {
        Host.Find(button, go => true).GetComponent<IAPButton>().CompletePurchaseForTest();
        game.Run("wait 0");
    }

    /// <summary>
    /// The store refuses every purchase: coins, premium and the doubler stay as they were.
    /// </summary>
    [Fact]
    public void ARefusedPurchaseChangesNothing()
    {
        TestGame game = new TestGame();
        game.Run("click ShopButton");
        Assert.True(game.IsOpen("ShopPopup"));
        foreach (string button in new[] { "Coins100Button", "Coins500Button", "RemoveAdsButton", "DoubleCoinsButton" })
        {
            Assert.Contains("[store] purchase refused", game.Run("click " + button));
        }
        Assert.Equal(0, CoinManager.Instance.Coin);
        Assert.False(Make7_Model.Instance.IsPremiumUser);
        Assert.False(Make7_Model.Instance.Duplicate);
        Assert.Contains("RemoveAdsButton, DoubleCoinsButton", game.Line("buttons:"));
    }

    /// <summary>
    /// Completed purchases give their coins (with the get-coin popup), premium (the banner goes
    /// and stays off, the item goes) and the doubler (its item goes), kept on the next opening.
    /// </summary>
    [Fact]
    public void ACompletedPurchaseGivesWhatItSells()
    {
        TestGame game = new TestGame();
        SceneBuilder.Set(Make7_Model.Instance, "<NumberPlayTime>k__BackingField", 3);
        game.Run("click PlayButton");
        game.Run("click HomeButton");
        Assert.True(AdmobBannerHelper.Instance.IsShowBanner);

        game.Run("click ShopButton");
        Buy(game, "Coins500Button");
        Assert.Equal(500, CoinManager.Instance.Coin);
        Assert.Equal("GetCoinText: +500", game.Line("GetCoinText:"));

        Buy(game, "RemoveAdsButton");
        Buy(game, "DoubleCoinsButton");
        Assert.True(Make7_Model.Instance.IsPremiumUser);
        Assert.True(Make7_Model.Instance.Duplicate);
        Assert.False(AdmobBannerHelper.Instance.IsShowBanner);
        Assert.DoesNotContain("RemoveAdsButton", game.Line("buttons:"));
        Assert.DoesNotContain("DoubleCoinsButton", game.Line("buttons:"));

        game.Run("click ShopCloseButton");
        game.Run("click PlayButton");
        game.Run("click HomeButton");
        Assert.False(AdmobBannerHelper.Instance.IsShowBanner);
        game.Run("click ShopButton");
        Assert.DoesNotContain("RemoveAdsButton", game.Line("buttons:"));
        Assert.DoesNotContain("DoubleCoinsButton", game.Line("buttons:"));
    }

    /// <summary>
    /// Free coins come from a rewarded video; a gain under 15 shows no get-coin popup.
    /// </summary>
    [Fact]
    public void FreeCoinsComeFromAVideo()
    {
        TestGame game = new TestGame();
        game.Run("click ShopButton");
        string output = game.Run("click FreeCoinButton");
        Assert.Contains("[ad] rewarded video shown", output);
        Assert.Equal(5, CoinManager.Instance.Coin);
        Assert.False(game.IsOpen("GetCoinPopup"));
        Assert.False(game.IsOpen("MessagePopup"));
        game.Run("click FreeCoinButton");
        Assert.Equal(10, CoinManager.Instance.Coin);
    }

    /// <summary>
    /// The no-coin popup's shop button closes it and opens the shop.
    /// </summary>
    [Fact]
    public void TheNoCoinPopupLeadsToTheShop()
    {
        TestGame game = new TestGame();
        game.Run("click PlayButton");
        game.Run("click UnlockModeButton#1");
        game.Run("click ConfirmYesButton");
        Assert.True(game.IsOpen("NoCoinPopup"));
        Assert.False(game.IsOpen("ShopPopup"));
        game.Run("click GoToShopButton");
        Assert.False(game.IsOpen("NoCoinPopup"));
        Assert.True(game.IsOpen("ShopPopup"));
    }
}
