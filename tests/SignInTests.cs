/*
 * Checks that starting from Loading signs in within four seconds of game time. It then posts a
 * Classic score and reads it back from the leaderboard as the player's only entry.
 */
using System.Collections.Generic;
using Xunit;

public class SignInTests
{
    [Fact]
    public void HomeSignsInAndAPostedScoreIsReadBack()
    {
        TestGame game = new TestGame(toHome: false);
        Assert.False(GooglePlayHelper.IsAuthenticated);
        Assert.Contains("[social] signed in", game.Run("wait 4"));
        Assert.True(GooglePlayHelper.IsAuthenticated);

        Make7_GameMode mode = new Make7_GameMode(Make7_GameMode.Make7_GameModeId.Classic);
        mode.AddScore(40);
        mode.PostScore();
        string board = null;
        List<GooglePlayHelper.PlayerScore> scores = null;
        // The asserts that follow assume the callback has already run by the time GetPlayerScores
        // returns.
        GooglePlayHelper.GetPlayerScores("YOUR_CLASSIC_LEADERBOARD_ID", 5, (id, list) => { board = id; scores = list; });
        Assert.Equal("YOUR_CLASSIC_LEADERBOARD_ID", board);
        GooglePlayHelper.PlayerScore mine = Assert.Single(scores);
        Assert.Equal(GooglePlayHelper.MyId, mine.User.id);
        Assert.Equal(40, mine.Score.value);
    }
}
