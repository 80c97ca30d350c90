using Xunit;
using static Make7_GameMode.Make7_GameModeId;

public class GameTests
{
    /// <summary>
    /// A game in each mode: a piece placed, a drop on a taken slot going back, a merge scoring the
    /// removed tiles as score and best score, and the full board ending the game.
    /// </summary>
    [Theory]
    [InlineData(Classic, "Make7_Classic")]
    [InlineData(Bigger, "Make7_Bigger")]
    [InlineData(Bomb, "Make7_Boom")]
    public void AGameInEachMode(Make7_GameMode.Make7_GameModeId mode, string scene)
    {
        TestGame game = new TestGame(3);
        game.Play(mode);
        Assert.Equal(scene, game.Scene);

        int[] piece = game.Piece();
        Assert.DoesNotContain("went back", game.Run("place 1 1"));
        for (int i = 0; i < piece.Length; i++) Assert.Equal(piece[i], game.Value(1 + i, 1));

        piece = game.Piece();
        Assert.Contains("went back", game.Run("place 1 1"));
        Assert.Equal(piece, game.Piece());

        // Two more of the piece's first value beside (1, 3): dropped there, three merge into one.
        int v = piece[0];
        TestGame.SetTile(0, 3, v);
        TestGame.SetTile(1, 4, v);
        game.Run("place 1 3");
        Assert.Equal(v + 1, game.Value(1, 3));
        Assert.Equal(0, game.Value(0, 3) + game.Value(1, 4));
        Assert.Equal("ScoreText: Score " + 2 * v, game.Line("ScoreText:"));
        Assert.Equal("BestScoreText: Best " + 2 * v, game.Line("BestScoreText:"));

        Assert.False(game.IsOpen("EndGamePopup"));
        string end = game.PlaceApart(true);
        Assert.True(game.IsOpen("EndGamePopup"));
        Assert.Contains("[social] score reported: YOUR_" + mode.ToString().ToUpper() + "_LEADERBOARD_ID " + 2 * v, end);
        Assert.Equal("EndModeText: " + mode, game.Line("EndModeText:"));
    }
}
