/*
 * A draggable piece of one or more cells laid out in a row; Init creates the cells through
 * Make7_GroupView.CreateCell. Unity's event system drives dragging: the start shows shadows and
 * plays a sound, each drag step tweens the piece toward a point 120 units above the pointer, and
 * the end hides the shadows. Each of those steps forwards the piece to the matching public Action,
 * so an outside handler decides where it lands. A click on a two-cell piece rotates it by 60°, and
 * RotateType records which of the six orientations it is in. AddPlace, Dispose and MoveToTrash
 * then hand off or discard the cells.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Make7_GroupCell : MonoBehaviour, IBeginDragHandler, IDragHandler, IPointerClickHandler, IEndDragHandler
{
    /// <summary>
    /// Six orientations give 360 / 6 = 60 degrees per click.
    /// </summary>
    private const int NUMBER_ROTATE = 6;

    public Action<Make7_GroupCell> DragHandler;
    public Action<Make7_GroupCell> EndDragHandler;
    public Action<Make7_GroupCell> BeginDragHandler;
    private bool _isDrag;
    private float _angle;
    private List<Make7_Cell> _cells = new List<Make7_Cell>();
    public int RotateType { get; private set; }
    public bool IsDrag
    {
        get
        {
            return _isDrag;
        }
    }

    public void Init(int[] values)
    {
        int number = values.Length;
        RotateType = 0;
        int width = number * Make7_Cell.WIDTH;
        // Centers the row on the group's origin. For 2 cells the width is 200, so x = -100 + 50 =
        // -50, then 50; for 3 cells x is -100, 0 and 100.
        Vector3 position = new Vector3(-width / 2 + Make7_Cell.WIDTH / 2, 0f);
        for (int i = 0; i < number; i++)
        {
            Make7_Cell cell = Make7_GroupView.Instance.CreateCell(values[i]);
            cell.transform.SetParent(transform);
            cell.transform.localPosition = position;
            _cells.Add(cell);
            position.x += Make7_Cell.WIDTH;
        }
    }

    public List<Make7_Cell> GetCells()
    {
        // Returns a copy, so changes to the returned list leave _cells untouched.
        return new List<Make7_Cell>(_cells);
    }

    public void Drop(Vector3 position)
    {
        _isDrag = false;
        GameSound.Play(Make7_GameSound.GameSoundId.DROP_CELL);
        // Stops any drag tween still running from OnDrag, which would otherwise pull the piece
        // away from the drop position.
        transform.DOKill();
        transform.DOMove(position, 0.5f);
    }

    public void Dispose()
    {
        // Cells move to the group's parent before the group object is destroyed, so destroying the
        // group does not destroy them.
        foreach (Make7_Cell cell in _cells)
        {
            cell.transform.SetParent(transform.parent);
        }
        _cells.Clear();
        Destroy(gameObject);
    }

    public void MoveToTrash(Vector3 position)
    {
        // The list is emptied but the cells stay children of this object, so they shrink, jump and
        // are destroyed along with it.
        _cells.Clear();
        transform.DOScale(0.5f, 0.5f);
        transform.DOJump(position, 1f, 1, 0.5f).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    public void AddPlace(List<Make7_Place> places)
    {
        for (int i = 0; i < places.Count; i++)
        {
            // Pairs cells and places by index, so places must not hold more entries than _cells.
            _cells[i].AddPlace(places[i]);
        }
    }

    private void Rotate()
    {
        // _angle keeps growing (60, 120, … 360, 420) while RotateType wraps around; after 6 clicks
        // RotateType is back at 0 and the angle is 360.
        _angle += 360f / NUMBER_ROTATE;
        RotateType++;
        RotateType = RotateType % NUMBER_ROTATE;
        transform.DORotate(new Vector3(0, 0, _angle), 0.2f);
        GameSound.Play(Make7_GameSound.GameSoundId.ROTATE);
        foreach (Make7_Cell cell in _cells)
        {
            // The cells' text turns back upright after the group's 0.2 s rotation.
            cell.FixRotate();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (_isDrag)
        {
            return;
        }
        // Only two-cell pieces rotate; clicking a single cell does nothing.
        if (_cells.Count == 2)
        {
            Rotate();
        }
    }

    protected void OnDrag()
    {
        if (DragHandler != null)
            DragHandler(this);
    }

    protected void OnEndDrag()
    {
        if (EndDragHandler != null)
            EndDragHandler(this);
        _isDrag = false;
    }

    protected void OnBeginDrag()
    {
        if (BeginDragHandler != null)
            BeginDragHandler(this);
    }


    public void OnBeginDrag(PointerEventData eventData)
    {
        // While OpenDestroyCell is set, every drag callback returns early, so no sound, shadow,
        // movement or handler fires.
        if (Make7_Game.Instance.OpenDestroyCell) return;
        GameSound.Play(Make7_GameSound.GameSoundId.PICK_UP_CELL);
        _isDrag = true;
        foreach (Make7_Cell cell in _cells)
        {
            cell.ShowShadow();
        }
        OnBeginDrag();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (Make7_Game.Instance.OpenDestroyCell) return;
        Vector2 position = Vector2.zero;
        // Converts the screen pointer into the parent's local space using Camera.main. The +120 on
        // y keeps the piece above the pointer.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent as RectTransform, eventData.position, Camera.main, out position);
        position.y += 120f;
        transform.DOLocalMove(position, 0.3f);
        OnDrag();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (Make7_Game.Instance.OpenDestroyCell) return;
        // Cleared before EndDragHandler runs, so the handler already sees IsDrag as false.
        _isDrag = false;
        foreach (Make7_Cell cell in _cells)
        {
            cell.HideShadow();
        }
        OnEndDrag();
    }

    /// <summary>
    /// Colors come back in the same order as the cells.
    /// </summary>
    public List<Color> GetColors()
    {
        List<Color> colors = new List<Color>();
        foreach (Make7_Cell cell in _cells)
        {
            colors.Add(cell.GetColor());
        }
        return colors;
    }
}
