using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Point = Make7_Matrix.PointMatrix;

public class MatrixTests
{
    /// <summary>
    /// The Classic board's shape (-1: no slot), with the given values put on it.
    /// </summary>
    private static Make7_Matrix Board(params (int x, int y, int value)[] values)
    {
        int[,] data =
        {
            { -1, 0, 0, 0, -1 },
            { 0, 0, 0, 0, -1 },
            { 0, 0, 0, 0, 0 },
            { 0, 0, 0, 0, -1 },
            { -1, 0, 0, 0, -1 },
        };
        foreach ((int x, int y, int value) in values) data[y, x] = value;
        Make7_Matrix matrix = new Make7_Matrix();
        matrix.Init(data, 5, 5);
        return matrix;
    }

    private static string Text(IEnumerable<Point> points)
    {
        return string.Join(" ", points);
    }

    [Fact]
    public void NeighboursFollowTheShiftedRowsAndLinkCellsTurnBy60Degrees()
    {
        Make7_Matrix matrix = Board();
        Assert.Equal("(1,2) (1,1) (2,1) (3,2) (2,3) (1,3)", Text(matrix.FindRound(new Point(2, 2))));
        Assert.Equal("(0,1) (1,0) (2,0) (2,1) (2,2) (1,2)", Text(matrix.FindRound(new Point(1, 1))));

        // Type t puts the second tile 60 * t degrees counter-clockwise from the right, on the
        // board as the scenes lay it out (odd rows half a slot to the right).
        foreach (Point anchor in new[] { new Point(2, 2), new Point(1, 1) })
        {
            UnityEngine.Vector2 from = Scenes.SlotPosition(anchor.x, anchor.y, 5, 5);
            for (int type = 0; type < 6; type++)
            {
                List<Point> link = matrix.FindLinkCell(anchor, type);
                Assert.Equal(anchor, link[0]);
                UnityEngine.Vector2 step = Scenes.SlotPosition(link[1].x, link[1].y, 5, 5) - from;
                Assert.Equal(100f, step.magnitude, 0);
                Assert.Equal((type * 60 + 360) % 360, (Math.Atan2(step.y, step.x) * 180 / Math.PI + 360) % 360, 0);
            }
            Assert.Equal(new[] { anchor }, matrix.FindLinkCell(anchor, 6));
        }
    }

    [Fact]
    public void FindGroupFollowsEqualNeighboursOnly()
    {
        // Three 2s joined over rows 1 to 3, a 2 apart from them, a 3 between.
        Make7_Matrix matrix = Board((1, 1, 2), (1, 2, 2), (1, 3, 2), (3, 3, 2), (2, 2, 3));
        Assert.Equal("(1,2) (1,1) (1,3)", Text(matrix.FindGroup(new Point(1, 2))));
        Assert.Equal("(2,2)", Text(matrix.FindGroup(new Point(2, 2))));

        // At the corner, off-board and no-slot neighbours are passed over.
        matrix.SetValue(new Point(1, 0), 4);
        matrix.SetValue(new Point(0, 1), 4);
        Assert.Equal("(1,0) (0,1)", Text(matrix.FindGroup(new Point(1, 0))));
    }

    [Fact]
    public void EmptyRoomIsCountedForOneOrTwoTilePieces()
    {
        Make7_Matrix matrix = Board();
        foreach (Point point in matrix.FindAllEmpty()) matrix.AddValue(point, 1);
        Assert.Equal(0, matrix.GetNumberPointEmptyNear());

        // Two empty slots of one odd row with a full slot between them are not neighbours.
        matrix.RemoveValue(new Point(0, 1));
        matrix.RemoveValue(new Point(2, 1));
        Assert.Equal(1, matrix.GetNumberPointEmptyNear());

        // Neighbours across rows: (2,1) and (2,2).
        matrix.RemoveValue(new Point(2, 2));
        Assert.Equal(2, matrix.GetNumberPointEmptyNear());
    }

    [Fact]
    public void ValidCellRejectsPointsOffTheBoardAndSlotsThatAreNotThere()
    {
        Make7_Matrix matrix = Board((2, 2, 5));
        Assert.True(matrix.ValidCell(new Point(1, 0)));
        Assert.True(matrix.ValidCell(new Point(2, 2)));
        foreach (Point point in new[] { new Point(-1, 2), new Point(5, 2), new Point(2, -1), new Point(2, 5), new Point(0, 0), new Point(4, 1) })
        {
            Assert.False(matrix.ValidCell(point));
            Assert.False(matrix.EmptyCell(point));
        }

        // A missing slot can be neither filled nor emptied.
        matrix.AddValue(new Point(4, 1), 3);
        matrix.RemoveValue(new Point(4, 1));
        Assert.Equal(-1, matrix.GetValue(new Point(4, 1)));
        Assert.Equal("(2,2)", Text(matrix.FindAllNotEmpty()));
        Assert.Equal(18, matrix.FindAllEmpty().Count);
    }
}
