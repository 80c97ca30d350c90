/*
 * A grid model of the board, stored as an int array indexed [y, x]. A 0 marks an empty slot, -1 a
 * slot that is not part of the board, and any other value is a cell number up to MAX_VALUE (7).
 * Rows are offset by parity, so FindRound lists the six neighbours differently for even and odd y,
 * and FindLinkCell picks one of those neighbours by a rotation index from 0 to 5. FindGroup floods
 * out from a point across neighbours holding the same value. The scanning queries walk rows top to
 * bottom and left to right, and neighbour lookups go through ValidCell before GetValue, which does
 * no bounds check.
 */
using System.Collections.Generic;
using UnityEngine;

public class Make7_Matrix
{
    public struct PointMatrix
    {
        public int x;
        public int y;
        public PointMatrix(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Compares by coordinates only; HasInListPointMatrix uses it for membership tests.
        /// </summary>
        public static bool Equals(PointMatrix a, PointMatrix b)
        {
            if (a.x == b.x && a.y == b.y)
            {
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return string.Format("({0},{1})", x, y);
        }
    }

    public const int MAX_VALUE = 7;
    private const int EMPTY_VALUE = 0;
    /// <summary>
    /// Marks a slot outside the board's shape; ValidCell rejects it, and PrintDebug prints it
    /// blank.
    /// </summary>
    private const int DEATH_VALUE = -1;

    private int[,] _datas;
    private int _width;
    private int _height;

    public Make7_Matrix()
    {
    }

    /// <summary>
    /// Copies the first height rows and width columns of datas, indexed [row, column], so later
    /// changes to the caller's array do not reach the board. datas must be at least [height,
    /// width].
    /// </summary>
    public void Init(int[,] datas, int width, int height)
    {
        _width = width;
        _height = height;
        _datas = new int[_height, _width];

        for (int i = 0; i < _height; i++)
        {
            for (int j = 0; j < _width; j++)
            {
                _datas[i, j] = datas[i, j];
            }
        }
    }

    public void PrintDebug()
    {
        string debug = string.Empty;
        for (int y = 0; y < _height; y++)
        {
            for (int x = 0; x < _width; x++)
            {
                int value = GetValue(new PointMatrix(x, y));
                // Dead slots print as two spaces, and the whole grid goes out through
                // Debug.LogError.
                debug += "|" + (value == DEATH_VALUE ? "  " : value.ToString());
            }
            debug += "\n";
        }
        Debug.LogError(debug);
    }

    public List<PointMatrix> FindAllEmpty()
    {
        List<PointMatrix> points = new List<PointMatrix>();
        for (int i = 0; i < _height; i++)
        {
            for (int j = 0; j < _width; j++)
            {
                PointMatrix point = new PointMatrix(j, i);
                if (EmptyCell(point))
                {
                    points.Add(point);
                }
            }
        }
        return points;
    }

    public List<PointMatrix> FindAllNotEmpty()
    {
        List<PointMatrix> points = new List<PointMatrix>();
        for (int i = 0; i < _height; i++)
        {
            for (int j = 0; j < _width; j++)
            {
                PointMatrix point = new PointMatrix(j, i);
                // ValidCell also drops dead -1 slots, so only slots holding a number are returned.
                if (!EmptyCell(point) && ValidCell(point))
                {
                    points.Add(point);
                }
            }
        }
        return points;
    }

    /// <summary>
    /// Points off the grid or on dead slots are ignored; an occupied slot is overwritten.
    /// </summary>
    public void AddValue(PointMatrix point, int value)
    {
        if (ValidCell(point))
        {
            SetValue(point, value);
        }
    }

    public void RemoveValue(PointMatrix point)
    {
        if (ValidCell(point))
        {
            SetValue(point, EMPTY_VALUE);
        }
    }

    public void RemoveValues(List<PointMatrix> points)
    {
        foreach (PointMatrix point in points)
        {
            RemoveValue(point);
        }
    }

    /// <summary>
    /// Returns the first match in row order, or null. Searching for 0 finds an empty slot and -1 a
    /// dead one.
    /// </summary>
    public PointMatrix? FindValue(int value)
    {
        for (int i = 0; i < _height; i++)
        {
            for (int j = 0; j < _width; j++)
            {
                PointMatrix point = new PointMatrix(j, i);
                if (GetValue(point) == value)
                {
                    return point;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns 0 if there is no empty slot and 1 if there are empty slots but none has an empty
    /// neighbour. It returns 2 as soon as it finds an empty slot with an empty neighbour.
    /// </summary>
    public int GetNumberPointEmptyNear()
    {
        int number = 0;
        for (int i = 0; i < _height; i++)
        {
            for (int j = 0; j < _width; j++)
            {
                PointMatrix point = new PointMatrix(j, i);
                if (EmptyCell(point))
                {
                    number = 1;
                    List<PointMatrix> points = FindRound(point);
                    foreach (PointMatrix p in points)
                    {
                        if (EmptyCell(p))
                        {
                            return 2;
                        }
                    }
                }
            }
        }
        return number;
    }

    /// <summary>
    /// A breadth-first flood fill. nextPoint goes into the result first, then queued neighbours are
    /// taken one at a time, and each valid point is examined once. If that point holds nextPoint's
    /// value, it is added and its neighbours are queued. Example: with 3 at (2,2), (3,2) and (4,2),
    /// the result is [(2,2),(3,2),(4,2)]. nextPoint itself is not validated, so it must lie inside
    /// the grid. If nextPoint holds 0, the fill collects the connected empty slots.
    /// </summary>
    public List<PointMatrix> FindGroup(PointMatrix nextPoint)
    {
        List<PointMatrix> points = new List<PointMatrix>();
        List<PointMatrix> checks = new List<PointMatrix>();
        List<PointMatrix> finds = new List<PointMatrix>();
        int dataId = GetValue(nextPoint);
        points.Add(nextPoint);
        checks.Add(nextPoint);
        finds.AddRange(FindRound(nextPoint));
        while (finds.Count > 0)
        {
            PointMatrix point = finds[0];
            finds.RemoveAt(0);

            // Recording every examined point in checks, matched or not, stops neighbours from
            // being queued and examined again without end.
            if (!ValidCell(point) || HasInListPointMatrix(checks, point)) continue;
            checks.Add(point);

            if (GetValue(point) == dataId)
            {
                points.Add(point);
                finds.AddRange(FindRound(point));
            }
        }

        finds.Clear();
        checks.Clear();
        return points;
    }

    private bool HasInListPointMatrix(List<PointMatrix> list, PointMatrix point)
    {
        foreach (PointMatrix p in list)
        {
            if (PointMatrix.Equals(p, point))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the six neighbours on a grid whose odd rows sit half a slot to the right. For even y
    /// the diagonal neighbours are at x-1 and x; for odd y they are at x and x+1. Example: (2,1)
    /// gives (1,1), (2,0), (3,0), (3,1), (3,2) and (2,2). The points may lie off the grid, and
    /// callers filter them through ValidCell or EmptyCell.
    /// </summary>
    public List<PointMatrix> FindRound(PointMatrix point)
    {
        List<PointMatrix> points = new List<PointMatrix>();
        bool inEvenLine = point.y % 2 == 0;
        if (inEvenLine)
        {
            points.Add(new PointMatrix(point.x - 1, point.y));
            points.Add(new PointMatrix(point.x - 1, point.y - 1));
            points.Add(new PointMatrix(point.x, point.y - 1));
            points.Add(new PointMatrix(point.x + 1, point.y));
            points.Add(new PointMatrix(point.x, point.y + 1));
            points.Add(new PointMatrix(point.x - 1, point.y + 1));
        }
        else
        {
            points.Add(new PointMatrix(point.x - 1, point.y));
            points.Add(new PointMatrix(point.x, point.y - 1));
            points.Add(new PointMatrix(point.x + 1, point.y - 1));
            points.Add(new PointMatrix(point.x + 1, point.y));
            points.Add(new PointMatrix(point.x + 1, point.y + 1));
            points.Add(new PointMatrix(point.x, point.y + 1));
        }
        return points;
    }

    /// <summary>
    /// Returns point plus the one neighbour that type selects. Taking y-1 as up, 0 is right, 1
    /// up-right, 2 up-left, 3 left, 4 down-left and 5 down-right. Any other type returns only
    /// point, and the neighbour is not checked against the grid.
    /// </summary>
    public List<PointMatrix> FindLinkCell(PointMatrix point, int type)
    {
        List<PointMatrix> points = new List<PointMatrix>() { point };
        bool inEvenLine = point.y % 2 == 0;
        if (inEvenLine)
        {
            switch (type)
            {
                case 3:
                    points.Add(new PointMatrix(point.x - 1, point.y));
                    break;
                case 2:
                    points.Add(new PointMatrix(point.x - 1, point.y - 1));
                    break;
                case 1:
                    points.Add(new PointMatrix(point.x, point.y - 1));
                    break;
                case 0:
                    points.Add(new PointMatrix(point.x + 1, point.y));
                    break;
                case 5:
                    points.Add(new PointMatrix(point.x, point.y + 1));
                    break;
                case 4:
                    points.Add(new PointMatrix(point.x - 1, point.y + 1));
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case 3:
                    points.Add(new PointMatrix(point.x - 1, point.y));
                    break;
                case 2:
                    points.Add(new PointMatrix(point.x, point.y - 1));
                    break;
                case 1:
                    points.Add(new PointMatrix(point.x + 1, point.y - 1));
                    break;
                case 0:
                    points.Add(new PointMatrix(point.x + 1, point.y));
                    break;
                case 5:
                    points.Add(new PointMatrix(point.x + 1, point.y + 1));
                    break;
                case 4:
                    points.Add(new PointMatrix(point.x, point.y + 1));
                    break;
            }
        }
        return points;
    }

    public bool EmptyCell(PointMatrix point)
    {
        if (ValidCell(point) && GetValue(point) == EMPTY_VALUE)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// An empty list returns true; any off-grid, dead or occupied point makes it false.
    /// </summary>
    public bool EmptyCells(List<PointMatrix> points)
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (!EmptyCell(points[i]))
            {
                return false;
            }
        }
        return true;
    }

    public bool ValidCell(PointMatrix point)
    {
        // Bounds are checked before GetValue, so the array is never indexed out of range here.
        if (point.x < 0 || point.x >= _width)
        {
            return false;
        }
        if (point.y < 0 || point.y >= _height)
        {
            return false;
        }
        if (GetValue(point) == DEATH_VALUE)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Has no bounds check, so the point must lie inside the grid or the array access throws.
    /// </summary>
    public int GetValue(PointMatrix point)
    {
        return _datas[point.y, point.x];
    }

    /// <summary>
    /// Unlike AddValue, it skips ValidCell, so it can write over a dead slot.
    /// </summary>
    public void SetValue(PointMatrix point, int value)
    {
        _datas[point.y, point.x] = value;
    }
}
