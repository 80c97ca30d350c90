/*
 * Holds the board's places and the cells on them. Init gives each place a matrix point, row by
 * row. After that, places are looked up by point, or by distance when a cell is dragged. The view
 * also tints selected places, marks allowed places with effects, and creates and removes cells,
 * keeping _cells in step with the board. Awake sets the static Instance so other code can reach
 * the view.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

[ExecuteInEditMode]
public class Make7_GroupView : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds the most recently awakened view.
    /// </summary>
    public static Make7_GroupView Instance;

    [SerializeField]
    private List<Make7_Place> _places = new List<Make7_Place>();

    [SerializeField]
    private Make7_Cell _baseMake7Cell;

    private List<Make7_Cell> _cells = new List<Make7_Cell>();

    /// <summary>
    /// Null while nothing is selected; UnselectPlace sets it back to null after restoring the
    /// colours.
    /// </summary>
    private List<Make7_Place> _selectPlaces;

    /// <summary>
    /// Places that a drop is limited to; CheckAllowPlace tests against this list.
    /// </summary>
    private List<Make7_Place> _allowPlaces = new List<Make7_Place>();

    private List<Make7_PlaceAllowEffect> _allowEffects = new List<Make7_PlaceAllowEffect>();

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // ExecuteInEditMode makes Start run in the editor too, and this check keeps Init, which
        // reads Make7_Game.Instance, to play mode only.
        if (Application.isPlaying) Init();
    }

    /// <summary>
    /// Adds the places among all direct children first, then descends into each child in turn, so
    /// the places in a child's subtree come after that child's siblings.
    /// </summary>
    private void FindPlaces(Transform transform)
    {
        foreach (Transform child in transform)
        {
            Make7_Place place = child.GetComponent<Make7_Place>();
            if (place != null)
            {
                _places.Add(place);
            }
        }

        foreach (Transform child in transform)
        {
            FindPlaces(child);
        }
    }

    public void UnselectPlace()
    {
        if(_selectPlaces != null)
        {
            foreach (Make7_Place place in _selectPlaces)
            {
                place.ResetColor();
            }

            _selectPlaces.Clear();
            _selectPlaces = null;
        }
    }

    public void SelectPlace(List<Make7_Place> places, List<Color> colors)
    {
        UnselectPlace();

        // Copies the caller's list, so later changes to it don't alter which places get reset.
        _selectPlaces = new List<Make7_Place>(places);
        // colors is read at the same index as places, so it needs at least as many entries.
        for (int x = 0; x < _selectPlaces.Count; x++)
        {
            _selectPlaces[x].SetColor(colors[x]);
        }
    }

    private bool FindInGroupPlace(List<Make7_Place> places, Make7_Place place)
    {
        foreach(Make7_Place p in places)
        {
            if (p == place) return true;
        }
        return false;
    }

    public void SetAllowPlaces(Make7_Matrix.PointMatrix[] points)
    {
        _allowPlaces.Clear();

        // Each point is turned into its place, and an allow effect is shown on that place's
        // transform; RemoveAllowPlace disposes those effects.
        foreach (Make7_Matrix.PointMatrix point in points)
        {
            Make7_Place p = FindPlaceByPoint(point);
            _allowPlaces.Add(p);
            _allowEffects.Add(Make7_EffectManager.Instance.ShowPlaceAllowEffect(p.transform));
        }
    }

    public void RemoveAllowPlace()
    {
        _allowPlaces.Clear();

        foreach(Make7_PlaceAllowEffect e in _allowEffects)
        {
            e.Dispose();
        }
        _allowEffects.Clear();
    }

    public void AddCell(Make7_Cell cell, Make7_Place place)
    {
        cell.AddPlace(place);
        _cells.Add(cell);
    }

    public void AddCell(Make7_Matrix.PointMatrix point, Make7_Cell cell)
    {
        Make7_Place place = FindPlaceByPoint(point);
        cell.AddPlace(place);
        _cells.Add(cell);
    }

    public void AddCell(Make7_Place place, int value)
    {
        Make7_Cell cell = CreateCell(value);
        cell.AddPlace(place);

        _cells.Add(cell);
    }

    public void RemoveCell(Make7_Cell cell)
    {
        cell.Dispose();
        _cells.Remove(cell);
    }

    public void RemoveCellByPoint(Make7_Matrix.PointMatrix point)
    {
        Make7_Cell cell = FindCellByPoint(point);
        RemoveCell(cell);
    }

    public void RemoveCellByPlace(Make7_Place place)
    {
        Make7_Cell cell = FindCellByPoint(place.PointData);
        // A place with no cell on its point is left alone.
        if(cell != null)
        {
            RemoveCell(cell);
        }
    }

    public void RemoveCells(List<Make7_Cell> cells)
    {
        foreach(Make7_Cell c in cells)
        {
            RemoveCell(c);
        }
    }

    public void ClearAllCell()
    {
        // Disposes every cell first and empties the list in one step afterwards, because removing
        // items inside the foreach would throw.
        foreach(Make7_Cell cell in _cells)
        {
            cell.Dispose();
        }

        _cells.Clear();
    }
    
    /// <summary>
    /// All or nothing: returns null as soon as one point has no cell. For example, if only A of the
    /// points A and B holds a cell, this returns null, while FindCellsByPoints returns A's cell
    /// alone.
    /// </summary>
    public List<Make7_Cell> FindCellsByAllPoints(List<Make7_Matrix.PointMatrix> points)
    {
        List<Make7_Cell> cells = new List<Make7_Cell>();
        foreach(Make7_Matrix.PointMatrix p in points)
        {
            Make7_Cell c = FindCellByPoint(p);
            if(c != null)
            {
                cells.Add(c);
            }
            else
            {
                return null;
            }
        }

        return cells;
    }

    public List<Make7_Cell> FindCellsByPoints(List<Make7_Matrix.PointMatrix> points)
    {
        List<Make7_Cell> cells = new List<Make7_Cell>();
        foreach (Make7_Matrix.PointMatrix p in points)
        {
            Make7_Cell c = FindCellByPoint(p);
            if (c != null)
            {
                cells.Add(c);
            }
        }

        return cells;
    }

    /// <summary>
    /// Linear search comparing each cell's Point with PointMatrix.Equals; the first match wins, and
    /// null means no cell.
    /// </summary>
    private Make7_Cell FindCellByPoint(Make7_Matrix.PointMatrix point)
    {
        foreach(Make7_Cell cell in _cells)
        {
            if ( Make7_Matrix.PointMatrix.Equals(cell.Point,point)) return cell;
        }
        return null;
    }

    /// <summary>
    /// True only when every given place is in _allowPlaces; an empty list gives true.
    /// </summary>
    public bool CheckAllowPlace(List<Make7_Place> places)
    {
        foreach (Make7_Place p in places)
        {
            if (!FindPlaceInList(_allowPlaces, p)) return false;
        }
        return true;
    }

    private bool FindPlaceInList(List<Make7_Place> places, Make7_Place p)
    {
        foreach (Make7_Place t in places)
        {
            if (t == p) return true;
        }
        return false;
    }

    private void Init()
    {
        int index = 0;
        // Fills rows then columns, so _places must be in row-major order. With a width of 5, index
        // 7 gets the point (2,1).
        for(int y = 0; y < Make7_Game.Instance.HeightCell; y++)
        {
            for(int x = 0; x < Make7_Game.Instance.WidthCell; x++)
            {
                _places[index].Init(new Make7_Matrix.PointMatrix(x, y));
                index++;
            }
        }
    }

    /// <summary>
    /// Returns a place for every cell or an empty list. If any cell has no free place nearby, or
    /// two cells would snap to the same place, the result is cleared.
    /// </summary>
    public List<Make7_Place> FindPlaces(List<Make7_Cell> cells)
    {
        List<Make7_Place> places = new List<Make7_Place>();
        
        foreach (Make7_Cell cell in cells)
        {
            Make7_Place place = FindPlace(cell);
            if (place != null && !places.Contains(place))
            {
                places.Add(place);
            }
            else
            {
                places.Clear();
                break;
            }
        }

        return places;
    }

    public Make7_Place FindPlace(Make7_Cell cell)
    {
        Make7_Place place = null;

        foreach(Make7_Place candidate in _places)
        {
            // A candidate must be available, empty and within 0.5 by Make7Helper.Distance; among
            // such candidates, the one nearest by Vector3.Distance wins.
            if (candidate != null && candidate.Available && candidate.IsEmpty() && Make7Helper.Distance(cell.transform.position, candidate.transform.position) <= 0.5f)
            {
                if (place == null)
                {
                    place = candidate;
                } 
                else if (Vector3.Distance(candidate.transform.position,cell.transform.position) < Vector3.Distance(place.transform.position,cell.transform.position))
                {
                    place = candidate;
                }
            }
        }

        return place;
    }

    public Make7_Place FindPlaceByPoint(Make7_Matrix.PointMatrix point)
    {
        foreach(Make7_Place p in _places)
        {
            if (p != null && Make7_Matrix.PointMatrix.Equals(p.PointData, point)) return p;
        }

        return null;
    }

    /// <summary>
    /// Points without a place are skipped, so the result can be shorter than the input.
    /// </summary>
    public List<Make7_Place> FindPlaceByPoints(List<Make7_Matrix.PointMatrix> points)
    {
        List<Make7_Place> places = new List<Make7_Place>();

        foreach (Make7_Matrix.PointMatrix p in points)
        {
            Make7_Place place = FindPlaceByPoint(p);
            if (place != null)
            {
                places.Add(place);
            }
        }

        return places;
    }

    /// <summary>
    /// The new cell comes from the template and is parented to this view; AddCell still has to
    /// attach it to a place.
    /// </summary>
    public Make7_Cell CreateCell(int value = 0)
    {
        Make7_Cell cell = Instantiate(_baseMake7Cell);
        cell.transform.SetParent(transform);
        cell.UpdateValue(value);
        return cell;
    }
}
