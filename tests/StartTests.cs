/*
 * Checks that Loading moves to Home within four seconds of game time, with PlayButton listed.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingReachesHome()
    {
        TestGame game = new TestGame(toHome: false);
        Assert.Equal("Loading", game.Scene);
        game.Run("wait 4");
        Assert.Equal("Home", game.Scene);
        Assert.Contains("PlayButton", game.Line("buttons:"));
    }
}
