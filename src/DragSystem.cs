/*
 * Turns a single-pointer drag on a UI panel into an on-screen line and reports the drag to
 * subscribers. Each drag makes a new copy of a LineSystem template under this object and stretches
 * it from the press point to the pointer. On release the copy fades out, and at most one fading
 * line is kept at a time. The three Action callbacks receive a direction and a distance in this
 * panel's local units. The static angle helpers are also used by LineSystem to rotate its bar.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragSystem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Set in Awake, so the last DragSystem to awake is the one stored here.
    /// </summary>
    public static DragSystem Instance;

    [SerializeField]
    private Canvas _canvas;
    [SerializeField]
    private LineSystem _baseLine;

    /// <summary>
    /// Each handler gets (start - end).normalized, which points from the pointer back toward the
    /// press point, and the straight distance; e.g. start (0,0) and end (30,40) give (-0.6,-0.8)
    /// and 50.
    /// </summary>
    public Action<Vector3, float> BeginDragHandler;
    public Action<Vector3, float> DragHandler;
    public Action<Vector3, float> EndDragHandler;
    private Vector2 _startPosition;
    private Vector2 _endPosition;
    private LineSystem _currentLine;
    /// <summary>
    /// The released line that is still fading; it is destroyed when the next drag ends.
    /// </summary>
    private LineSystem _oldLine;

    private void Awake()
    {
        Instance = this;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // While more than one touch is down, every drag event is ignored, so the line keeps its
        // last points.
        if (Input.touchCount > 1)
        {
            return;
        }
        // A line whose drag ended under a second finger was never finished, so it goes now.
        if (_currentLine != null)
        {
            _currentLine.Dispose();
        }
        _currentLine = CreateLine();

        _startPosition = ConvertPosition(eventData.position);
        _endPosition = ConvertPosition(eventData.position);
        UpdateLine();
        if (BeginDragHandler != null)
        {
            // Start and end are equal here, so the direction is the zero vector and the distance
            // is 0.
            BeginDragHandler((_startPosition - _endPosition).normalized, Vector3.Distance(_startPosition, _endPosition));
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        _endPosition = ConvertPosition(eventData.position);
        UpdateLine();
        if (DragHandler != null)
        {
            DragHandler((_startPosition - _endPosition).normalized, Vector3.Distance(_startPosition, _endPosition));
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (_currentLine == null)
        {
            return;
        }
        // The previous fading line is destroyed before the finished line takes its place.
        if (_oldLine != null)
        {
            _oldLine.Dispose();
        }
        _oldLine = _currentLine;
        _oldLine.FadeOut();
        _currentLine = null;

        if (EndDragHandler != null)
        {
            EndDragHandler((_startPosition - _endPosition).normalized, Vector3.Distance(_startPosition, _endPosition));
        }
    }

    private void UpdateLine()
    {
        if (_currentLine == null)
        {
            return;
        }
        _currentLine.SetPosition(_startPosition, _endPosition);
    }


    private void Update()
    {

    }

    private Vector2 ConvertPosition(Vector3 position)
    {
        Vector2 retVal;
        // Returns local coordinates of this RectTransform, the same space the lines use because
        // they are parented here.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, position, _canvas.worldCamera, out retVal);
        return retVal;
    }

    private LineSystem CreateLine()
    {
        LineSystem line = Instantiate(this._baseLine);
        line.transform.SetParent(transform);
        // SetParent keeps world scale by default, so the local scale is reset to one.
        line.transform.localScale = Vector3.one;
        return line;
    }

    /// <summary>
    /// 현재각을 가져옵니다.
    /// </summary>
    public static float Angle(Vector2 start, Vector2 end)
    {
        // Vector2.Angle is unsigned (0..180); the sign comes from whether end is below start, so
        // (0,0) to (0,-1) gives -90.
        float angle = Vector2.Angle(Vector3.right, end - start);
        return (end.y < start.y ? -angle : angle) % 360f;
    }


    /// <summary>
    /// 사이각을 쏴줍니다.
    /// </summary>
    public static float BetweenAngleLine(Vector2 a, Vector2 b)
    {
        // Each vector's heading from the +x axis, in degrees within -180..180.
        float angle0 = Mathf.Atan2(a.y, a.x) * Mathf.Rad2Deg;
        float angle1 = Mathf.Atan2(b.y, b.x) * Mathf.Rad2Deg;

        return RealBetweenAngle(angle0, angle1);
    }

    public static float RealBetweenAngle(float a, float b)
    {
        // C# % keeps the dividend's sign, so the result lies in (-360, 360); e.g. headings 90 and
        // 0 give 90.
        return (a - b) % 360f;
    }

}
