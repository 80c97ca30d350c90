/*
 * Checks that a player who is not premium sees the banner ad only from the third play, and that
 * turning premium hides it at the next restart.
 */
using Xunit;

public class AdsTests
{
    [Fact]
    public void BannerShowsFromTheThirdPlayForNonPremiumPlayers()
    {
        // A new game is play 1 and each Restart adds one, so the second Restart is play 3.
        TestGame game = new TestGame();
        Assert.Equal(1, Make7_Model.Instance.NumberPlayTime);
        Assert.False(AdmobBannerHelper.Instance.IsShowBanner);
        Assert.DoesNotContain("[ad] banner", game.Restart());
        Assert.False(AdmobBannerHelper.Instance.IsShowBanner);

        string third = game.Restart();
        Assert.Equal(3, Make7_Model.Instance.NumberPlayTime);
        Assert.Contains("[ad] banner shown", third);
        Assert.True(AdmobBannerHelper.Instance.IsShowBanner);

        Make7_Model.Instance.SetPremiumUser();
        Assert.DoesNotContain("[ad] banner", game.Restart());
        Assert.False(AdmobBannerHelper.Instance.IsShowBanner);
    }
}
