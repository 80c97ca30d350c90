using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Make7_GameMode.Make7_GameModeId;
using Point = Make7_Matrix.PointMatrix;

/// <summary>
/// The rules of Make7_Game, each on a board set for it; the moves go through the program.
/// </summary>
public class RuleTests
{
    private static Make7_Matrix Matrix
    {
        get { return Make7_Game.Instance.Matrix; }
    }

    private static void Set(Point p, int value)
    {
        TestGame.SetTile(p.x, p.y, value);
    }

    private static List<Make7_Bomb> Bombs()
    {
        return (List<Make7_Bomb>) TestGame.GetField(Make7_Game.Instance, "_bombs");
    }

    /// <summary>
    /// While held over its slot, a 2 beside two 2s shows the 3 it would make. Dropped, it makes
    /// a 3 that merges again with two 3s (combo 2) into a 4; the 4 beside it stays, as two equal
    /// tiles do not merge.
    /// </summary>
    [Fact]
    public void MergesChainIntoACombo()
    {
        TestGame game = new TestGame(3);
        game.Play(Classic);
        Assert.Equal(new[] { 2 }, game.Piece());
        TestGame.SetTile(1, 2, 2);
        TestGame.SetTile(1, 1, 2);
        TestGame.SetTile(3, 2, 3);
        TestGame.SetTile(2, 3, 3);
        TestGame.SetTile(1, 3, 4);

        Make7_GroupCell piece = (Make7_GroupCell) TestGame.GetField(Make7_Game.Instance, "_groupCell");
        Vector3 slot = Make7_GroupView.Instance.FindPlaceByPoint(new Point(2, 2)).transform.position;
        Vector2 start = Camera.main.WorldToScreenPoint(piece.transform.position);
        Vector2 finger = Camera.main.WorldToScreenPoint(slot) - new Vector3(0, 120, 0);
        EventSystemHost.BeginDrag(piece.gameObject, start);
        EventSystemHost.Drag(piece.gameObject, finger);
        Engine.RunSeconds(0.5f);
        EventSystemHost.Drag(piece.gameObject, finger);
        Assert.Equal("NextValueText: 3", game.Line("NextValueText:"));
        EventSystemHost.EndDrag(piece.gameObject, finger);
        game.Run("wait 1");
        Assert.Equal(4, game.Value(2, 2));
        Assert.Equal(4, game.Value(1, 3));
        Assert.Equal(0, game.Value(1, 2) + game.Value(1, 1) + game.Value(3, 2) + game.Value(2, 3));
        Assert.Equal("ComboText: 2", game.Line("ComboText:"));
        Assert.Equal("ScoreText: Score 10", game.Line("ScoreText:"));
    }

    /// <summary>
    /// A 2 dropped among pairs of 2 to 6 merges up to a 7. With two 7s beside it, the three 7s
    /// explode and take every tile next to them, but not one further away; with one, two 7s stay.
    /// </summary>
    [Theory]
    [InlineData(2)]
    [InlineData(1)]
    public void ThreeSevensExplodeWithTheirNeighbours(int sevens)
    {
        TestGame game = new TestGame(1);
        game.Play(Bigger);
        Assert.Equal(new[] { 2 }, game.Piece());
        Point t = new Point(3, 3), seven = t, last = t;
        for (int d = 0; d < 6; d++)
        {
            seven = Matrix.FindRound(t)[d];
            last = Matrix.FindRound(seven)[d];
            Set(seven, 2 + d);
            if (d < 5 || sevens == 2) Set(last, 2 + d);
        }
        Point beside = Matrix.FindRound(last)[5], apart = new Point(0, 3);
        Set(beside, 1);
        Set(apart, 1);
        game.Run("place 3 3");
        int merged = 2 * (2 + 3 + 4 + 5 + 6);
        if (sevens == 2)
        {
            Assert.True(Point.Equals(apart, Assert.Single(Matrix.FindAllNotEmpty())));
            Assert.Equal("ScoreText: Score " + (merged + 3 * 7 + 1), game.Line("ScoreText:"));
        }
        else
        {
            Assert.Equal(new[] { 7, 7, 1 }, new[] { game.Value(t.x, t.y), game.Value(seven.x, seven.y), game.Value(beside.x, beside.y) });
            Assert.Equal("ScoreText: Score " + merged, game.Line("ScoreText:"));
        }
    }

    /// <summary>
    /// Bomb mode: a bomb comes with the fourth piece, counts down with each piece, and ends the
    /// game when it reaches 0.
    /// </summary>
    [Fact]
    public void ABombCountsDownAndEndsTheGameAtZero()
    {
        TestGame game = BombOnBoard();
        Assert.Equal("BombTimeText: 9", game.Line("BombTimeText:"));
        game.PlaceApart();
        Assert.Equal("BombTimeText: 8", game.Line("BombTimeText:"));
        Assert.False(game.IsOpen("EndGamePopup"));

        SceneBuilder.Set(Bombs()[0], "_time", 1);
        game.PlaceApart();
        Assert.Equal("BombTimeText: 0", game.Line("BombTimeText:"));
        Assert.True(game.IsOpen("EndGamePopup"));
    }

    /// <summary>
    /// A merge beside a bomb takes the bomb off the board.
    /// </summary>
    [Fact]
    public void AMergeBesideABombDefusesIt()
    {
        TestGame game = BombOnBoard();
        Point bomb = Bombs()[0].PointData;
        int[] piece = game.Piece();
        foreach (Point t in Matrix.FindRound(bomb))
        {
            Point partner = new Point(t.x + 1, t.y);
            List<Point> free = Matrix.FindRound(t).FindAll(n => Matrix.EmptyCell(n) && !Point.Equals(n, partner));
            if (!Matrix.EmptyCell(t) || (piece.Length == 2 && !Matrix.EmptyCell(partner)) || free.Count < 2) continue;
            Set(free[0], piece[0]);
            Set(free[1], piece[0]);
            game.Run("place " + t.x + " " + t.y);
            Assert.Equal(piece[0] + 1, game.Value(t.x, t.y));
            break;
        }
        Assert.Empty(Bombs());
        Assert.Equal(0, game.Value(bomb.x, bomb.y));
    }

    /// <summary>
    /// A tap turns a two-tile piece 60 degrees at a time, so its second tile lands on the next
    /// neighbour round; a drop that would put a tile off the board goes back.
    /// </summary>
    [Fact]
    public void ATapTurnsATwoTilePiece()
    {
        TestGame game = new TestGame(2);
        game.Play(Classic);
        int[] piece = game.Piece();
        Assert.Equal(2, piece.Length);
        Assert.Contains("went back", game.Run("place 3 3"));
        game.Run("tap Piece");
        Assert.Contains("turned 60 degrees", game.Line("piece:"));
        game.Run("place 1 3");
        Assert.Equal(new[] { piece[0], piece[1] }, new[] { game.Value(1, 3), game.Value(2, 2) });
    }

    /// <summary>
    /// The trash swaps the piece for 5 coins; without them the no-coin popup shows and the piece
    /// stays.
    /// </summary>
    [Fact]
    public void TheTrashCostsFiveCoins()
    {
        TestGame game = new TestGame();
        game.Play(Classic);
        object piece = TestGame.GetField(Make7_Game.Instance, "_groupCell");
        game.Run("click TrashButton");
        Assert.True(game.IsOpen("NoCoinPopup"));
        Assert.Same(piece, TestGame.GetField(Make7_Game.Instance, "_groupCell"));
        game.Run("click NoCoinCloseButton");

        CoinManager.Instance.Add(6);
        game.Run("click TrashButton");
        Assert.Equal(1, CoinManager.Instance.Coin);
        Assert.False(game.IsOpen("NoCoinPopup"));
        Assert.NotSame(piece, TestGame.GetField(Make7_Game.Instance, "_groupCell"));
        Assert.Empty(Matrix.FindAllNotEmpty());
        Assert.NotEmpty(game.Piece());
    }

    /// <summary>
    /// The destroy mode puts a button on every tile (and holds the piece still); a tapped tile
    /// goes for 10 coins, scoring its value, and without them the no-coin popup shows and the
    /// tile stays. Either way the mode ends, and its button also turns it off.
    /// </summary>
    [Fact]
    public void DestroyingATileCostsTenCoins()
    {
        TestGame game = new TestGame();
        game.Play(Classic);
        TestGame.SetTile(2, 2, 3);
        game.Run("click DestroyButton");
        Assert.Contains("went back", game.Run("place 2 0"));
        game.Run("click DestroyCell");
        Assert.True(game.IsOpen("NoCoinPopup"));
        Assert.Equal(3, game.Value(2, 2));
        Assert.DoesNotContain("DestroyCell", game.Line("buttons:"));
        game.Run("click NoCoinCloseButton");

        game.Run("click DestroyButton");
        game.Run("click DestroyButton");
        Assert.DoesNotContain("DestroyCell", game.Line("buttons:"));

        CoinManager.Instance.Add(10);
        game.Run("click DestroyButton");
        game.Run("click DestroyCell");
        Assert.Equal(0, game.Value(2, 2));
        Assert.Equal(0, CoinManager.Instance.Coin);
        Assert.Equal("ScoreText: Score 3", game.Line("ScoreText:"));
        Assert.False(game.IsOpen("NoCoinPopup"));
    }

    /// <summary>
    /// The tutorial's 1 may only go where it makes a group; elsewhere it goes back. The merge
    /// ends the tutorial for good, and the next piece goes anywhere.
    /// </summary>
    [Fact]
    public void TheTutorialRefusesDropsOutsideItsSlots()
    {
        TestGame game = new TestGame();
        game.Run("click ClassicButton");
        Assert.Equal(new[] { 1, 1 }, new[] { game.Value(2, 2), game.Value(3, 2) });
        Assert.Contains("went back", game.Run("place 0 3"));
        Assert.Equal(0, game.Value(0, 3));
        Assert.True(Make7_Model.Instance.AllowShowTutorial);

        Assert.DoesNotContain("went back", game.Run("place 1 2"));
        Assert.Equal(2, game.Value(1, 2));
        Assert.False(Make7_Model.Instance.AllowShowTutorial);
        Assert.DoesNotContain("went back", game.Run("place 0 3"));
    }

    private static TestGame BombOnBoard()
    {
        TestGame game = new TestGame(2);
        game.Play(Bomb);
        for (int i = 0; i < 3; i++) game.PlaceApart();
        Assert.Null(Matrix.FindValue(8));
        game.PlaceApart();
        Assert.Single(Bombs());
        Assert.Equal(8, Matrix.GetValue(Bombs()[0].PointData));
        return game;
    }
}
