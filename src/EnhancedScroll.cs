/*
 * Turns a Unity ScrollRect into a recycled list. Item sizes come from an IEnhancedScrollDelegate,
 * every slot's rect is computed up front, and views exist only for the slots that meet the
 * viewport, with two spacer LayoutElements standing in for the rest. Callers run Init(delegate)
 * and then SetSizeData, which lays out the slots and flags a refresh. Each later scroll value
 * change flags another refresh, and LateUpdate then runs RefreshScroll at the end of the frame to
 * pool views that left the range and fetch or create views for slots that entered it. In infinity
 * mode three copies of the data are laid out under unrestricted movement, and the content jumps by
 * one copy's length near either end. With Snap on, a released fling that slows below
 * VelocityToSnap is tweened with DOTween to centre the nearest slot, unless a restricted list
 * rests at an end, and the centred item is reported through CenterItemHandler and the items'
 * OnCenter/OnOverCenter calls.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EnhancedScroll : MonoBehaviour,
    IBeginDragHandler,
    IDragHandler,
    IEndDragHandler,
    IPointerDownHandler
{
    #region Constant

    /// <summary>
    /// Multiplier that turns the pointer movement sampled in OnEndDrag into the ScrollRect velocity
    /// in infinity mode; a 12-pixel move since the last sample gives 300.
    /// </summary>
    private const float BOOST = 25f;

    #endregion

    #region Headers

    [Range(0.0f, 1.0f)]
    public float SnapTime = 0.5f;

    /// <summary>
    /// Speed, in ScrollRect velocity units, at or below which a released fling counts as stopped
    /// and the snap to the centre item begins.
    /// </summary>
    [Range(0f, 500f)]
    public float VelocityToSnap = 5.0f;
    /// <summary>
    /// Resize clears this when one copy of the items fits in the viewport, so it has to be set
    /// again before a later SetSizeData for the list to loop.
    /// </summary>
    public bool InfinityMode;
    public bool Snap;
    #endregion

    #region Event

    /// <summary>
    /// Raised with the data index (slot index modulo the item count) when an item is chosen as
    /// centre, either by CenterItem or by a snap.
    /// </summary>
    public event EventHandler<CenterItemEventArgs> CenterItemHandler;

    #endregion

    #region Variables

    private ScrollRect _scrollRect;
    /// <summary>
    /// Inactive parent for pooled views: moving a view here hides it, and moving it back into the
    /// content shows it again.
    /// </summary>
    private RectTransform _poolPlace;
    private IEnhancedScrollDelegate _delegate;
    /// <summary>
    /// Spacers placed before and after the visible views; their preferred sizes stand in for every
    /// slot without a view, so the layout group keeps the views at their computed positions.
    /// </summary>
    private LayoutElement _paddingFirst;
    private LayoutElement _paddingLast;
    private VerticalLayoutGroup _verticalLayoutGroup;
    private HorizontalLayoutGroup _horizontalLayoutGroup;
    private CanvasGroup _verticalCanvasGroup;
    private CanvasGroup _horizontalCanvasGroup;
    /// <summary>
    /// Slot range applied by the last refresh; Resize sets it to -1 so the next refresh rebuilds
    /// the views even when the range has not changed.
    /// </summary>
    private int _oldStart;
    private int _oldEnd;
    private float _space;
    private int _numberItem;

    /// <summary>
    /// Set when a drag ends and cleared by a pointer press or once the snap runs, so a snap only
    /// ever follows a released drag.
    /// </summary>
    private bool _isCheckStopMovement;
    /// <summary>
    /// The ScrollRect's own movement type, put back when infinity mode is dropped.
    /// </summary>
    private ScrollRect.MovementType _movementType;
    /// <summary>
    /// One rect per layout slot, in content coordinates that start at zero and grow right or down;
    /// in infinity mode there are three slots per data item.
    /// </summary>
    private SmallList<Rect> _listSizes = new SmallList<Rect>();
    /// <summary>
    /// Views parked for reuse, matched by their runtime type.
    /// </summary>
    private SmallList<IEnhancedScrollItem> _pools = new SmallList<IEnhancedScrollItem>();
    /// <summary>
    /// Views now in the content, kept in ascending slot order because new ones are only added at
    /// the front or the back.
    /// </summary>
    private SmallList<IEnhancedScrollItem> _listView = new SmallList<IEnhancedScrollItem>();

    /// <summary>
    /// Last pointer event, replayed to the ScrollRect in RefreshScroll to restart a drag while
    /// looping.
    /// </summary>
    private PointerEventData _pointerEventData;
    /// <summary>
    /// Distance scrolled from the start along the scroll axis, derived from the normalized
    /// position.
    /// </summary>
    private float _scrollPosition;

    #region Loop

    private float _loopFirstScrollPosition;
    private float _loopLastScrollPosition;
    /// <summary>
    /// Jump triggers are the starts of slot 2 and of slot 2n-2, near the start of the first copy
    /// and the end of the second; with five items that means slots 2 and 8 of 15.
    /// </summary>
    private float _loopFirstJumpTrigger;
    private float _loopLastJumpTrigger;
    private int _loopFirstCellIndex;
    private int _loopLastCellIndex;
    private Vector2 _velocity;
    private Vector2 _oldPosition;
    #endregion
    /// <summary>
    /// Guards Init, which both Awake and Init(delegate) call.
    /// </summary>
    private bool _init;

    /// <summary>
    /// Starts true and is set by Resize and by every scroll value change. LateUpdate keeps starting
    /// RefreshScroll while it is set, RefreshScroll clears it at the end, and FixCenterItem waits
    /// for it to clear.
    /// </summary>
    private bool _isRefresh = true;
    private int _start, _end;
    private IEnhancedScrollItem _centerItem;

    /// <summary>
    /// Jump distance for infinity mode: the extent up to the end of the first copy, including its
    /// trailing spacing and the end padding.
    /// </summary>
    private float _maxSizeAllCell;
    /// <summary>
    /// Request made by the ScrollNormalizedPosition setter and applied from LateUpdate.
    /// </summary>
    private bool _isScrollNormalizedPosition;
    private float _scrollNormalizedPosition;

    /// <summary>
    /// Index passed to the last CenterItem call, or the data index found by the last snap.
    /// </summary>
    public int CenterIndex { get; private set; }

    private bool _isDrag;
    private float _timeCount;

    #endregion

    #region Property

    public bool IsDrag => _isDrag;

    /// <summary>
    /// Cached view rect. FixCenterItem, OnStopMovement and FindCurrentIndexItem read this field
    /// directly, so they see the values from the last viewOffset read, which GetStartEndIndex makes
    /// during a refresh.
    /// </summary>
    private Rect _viewOffset;

    /// <summary>
    /// View rect in the slot coordinates of _listSizes. x is negated because horizontal content
    /// moves left to show later slots; y is used as is because the top-pivoted vertical content
    /// moves up.
    /// </summary>
    private Rect viewOffset
    {
        get
        {
            _viewOffset.Set(-_scrollRect.content.anchoredPosition.x, _scrollRect.content.anchoredPosition.y,
                _scrollRect.viewport.rect.width, _scrollRect.viewport.rect.height);
            return _viewOffset;
        }
    }

    /// <summary>
    /// Content anchored position along the scroll axis only; the setter keeps the other coordinate
    /// unchanged.
    /// </summary>
    private float ContentPosition
    {
        get
        {
            return _scrollRect.vertical ? _scrollRect.content.anchoredPosition.y : _scrollRect.content.anchoredPosition.x;
        }

        set
        {
            _scrollRect.content.anchoredPosition = _scrollRect.vertical 
                ? new Vector2(_scrollRect.content.anchoredPosition.x, value) 
                : new Vector2(value, _scrollRect.content.anchoredPosition.y);
        }
    }

    public float ScrollPosition
    {
        get { return _scrollPosition; }
        set
        {
            if (_scrollPosition != value)
            {
                _scrollPosition = value;
                // Turns a distance into a normalized position over scrollSize, inverted for
                // vertical lists because their normalized value is 1 at the top. With 600
                // scrollable and a position of 150, vertical gives 0.75 and horizontal gives 0.25.
                float normalizedPosition = (_scrollRect.vertical ? (1.0f - _scrollPosition / scrollSize) : (_scrollPosition / scrollSize));

                // Unrestricted movement, set in infinity mode, lets the value go past 0..1.
                if (_scrollRect.movementType != ScrollRect.MovementType.Unrestricted)
                {
                    normalizedPosition = Mathf.Clamp(normalizedPosition, 0, 1);
                }

                if (_scrollRect.vertical)
                {
                    _scrollRect.verticalNormalizedPosition = normalizedPosition;
                }
                else
                {
                    _scrollRect.horizontalNormalizedPosition = normalizedPosition;
                }
            }
        }
    }

    public float ScrollNormalizedPosition
    {
        get
        {
            return _scrollRect.vertical ? _scrollRect.verticalNormalizedPosition : _scrollRect.horizontalNormalizedPosition;
        }
        set
        {
            // Only stores the clamped value; LateUpdate applies it through ThreadUpdateScroll at
            // the end of the frame.
            _scrollNormalizedPosition = Mathf.Clamp(value, 0f, 1f);
            _isScrollNormalizedPosition = true;
        }
    }

    public float ScrollRectSize => _scrollRect.vertical ? _scrollRect.viewport.rect.height : _scrollRect.viewport.rect.width;

    /// <summary>
    /// Scrollable distance, content length minus viewport length; it is zero when the content is no
    /// longer than the viewport.
    /// </summary>
    private float scrollSize => _scrollRect.vertical
                ? _scrollRect.content.rect.height - _scrollRect.viewport.rect.height
                : _scrollRect.content.rect.width - _scrollRect.viewport.rect.width;

    #endregion

    #region Actions

    /// <summary>
    /// Must run before SetSizeData, because Resize asks the delegate for item sizes.
    /// </summary>
    public void Init(IEnhancedScrollDelegate iDelegate)
    {
        Init();
        _delegate = iDelegate;
    }

    /// <summary>
    /// Sets the item count and lays out every slot again, pooling all current views first.
    /// </summary>
    public void SetSizeData(int size)
    {
        _numberItem = size;
        Resize();
    }

    public void MoveLeft()
    {

    }

    /// <summary>
    /// Disposes every view, shown or pooled, and forgets the slot rects; the item count and the
    /// content size are left as they are.
    /// </summary>
    public void ClearAll()
    {
        _listSizes.Clear();
        for (int i = _listView.Count - 1; i >= 0; i--)
        {
            _listView[i].OnDispose();
        }
        _listView.Clear();
        for (int i = _pools.Count - 1; i >= 0; i--)
        {
            _pools[i].OnDispose();
        }
        _pools.Clear();
    }

    /// <summary>
    /// Checks slot indices against _listSizes, which holds three slots per item in infinity mode.
    /// </summary>
    public bool IsFirstItem(int index)
    {
        return index <= 0;
    }

    public bool IsLastItem(int index)
    {
        return index >= _listSizes.Count - 1;
    }

    /// <summary>
    /// Records the requested index at once; the move itself waits in FixCenterItem until the
    /// pending refresh has finished.
    /// </summary>
    public void CenterItem(int index, bool force = false)
    {
        CenterIndex = index;
        StartCoroutine(FixCenterItem(index, force));
    }

    #endregion

    #region Helper

    private IEnumerator FixCenterItem(int index, bool force)
    {
        // Waiting for the refresh makes _listSizes and the cached _viewOffset match the current
        // layout and position.
        while (_isRefresh)
        {
            yield return null;
        }

        // Out-of-range slot indices wrap: any negative index becomes the last slot, and any index
        // past the end becomes slot 0.
        if (index < 0)
        {
            index = _listSizes.Count - 1;
        }

        if (index >= _listSizes.Count)
        {
            index = 0;
        }
        Rect item = _listSizes[index];
        // Content at -offset puts the item's centre in the middle of the viewport. Horizontally,
        // an item spanning 300..400 in a 400-wide viewport gives offset 150, so content x becomes
        // -150. Vertically the content moves up to show lower items, so the sign is turned.
        float offset = _scrollRect.vertical ? _viewOffset.height / 2 - item.center.y : item.center.x - _viewOffset.width / 2;
        float pos = ContentPosition;
        // StopMovement clears inertia so a fling does not fight the forced position or the tween.
        _scrollRect.StopMovement();
        // The centre is announced before the content moves, with the data index.
        OnCenterItem(index % _numberItem);

        // A forced centre jumps straight there. The view is looked up a frame later because views
        // are only created by RefreshScroll, which LateUpdate starts after the move.
        if (force)
        {
            ContentPosition = -offset;
            StartCoroutine(FixFindCenter(index));
        }
        else
        {
            // Kills any earlier tween on this transform, then tweens a local value and adds each
            // step's change to the content position. The content moves by the full distance
            // without overwriting other changes made in the meantime.
            DOTween.Kill(transform, false);
            DOTween.To(() => pos, x =>
            {
                float delta = x - pos;
                pos = x;
                ContentPosition += delta;
            }, -offset, SnapTime).SetTarget(transform).OnComplete(() =>
            {
                IEnhancedScrollItem centerView = FindItemByIndex(index % _numberItem);
                SetCenterItem(centerView);
            });
        }
    }

    private IEnumerator FixFindCenter(int index)
    {
        yield return null;
        IEnhancedScrollItem centerView = FindItemByIndex(index % _numberItem);
        SetCenterItem(centerView);
    }

    /// <summary>
    /// Rebuilds the slot table. Positions start at the layout group's leading padding and advance
    /// by each size plus spacing; with padding 0, spacing 10 and 100-tall items, slots start at 0,
    /// 110 and 220.
    /// </summary>
    private void Resize()
    {
        // -1 makes the next refresh see a changed range and recreate views.
        _oldStart = -1;
        _oldEnd = -1;
        // Views are pooled before the slot table changes, because their slots may no longer exist.
        PushAllPool();
        _listSizes.Clear();

        Vector2 position = _scrollRect.vertical
            ? new Vector2(0, _verticalLayoutGroup.padding.top)
            : new Vector2(_horizontalLayoutGroup.padding.left, 0);

        int count = 0;
        int index;
        float max = 0;
        float rectTransformSize = 0;
        if (_scrollRect.vertical)
        {
            rectTransformSize = _scrollRect.viewport.rect.height;
        }
        else
        {
            rectTransformSize = _scrollRect.viewport.rect.width;
        }

        // Three copies let the view sit in the middle copy and jump by one copy length without
        // reaching an edge.
        if (InfinityMode)
        {
            count = _numberItem * 3;
        }
        else
        {
            count = _numberItem;
        }

        for (int i = 0; i < count; i++)
        {
            // The first copy fits inside the viewport, so wrapping is switched off for good, only
            // one copy is laid out and the ends are clamped again.
            if (max <= rectTransformSize && i == _numberItem)
            {
                InfinityMode = false;
                _scrollRect.movementType = _movementType;
                break;
            }
            
            index = i % _numberItem;
            // Each slot asks the delegate for the size of its data item, so all copies share the
            // same sizes.
            Vector2 size = _delegate.GetSizeItem(this, index);
            Rect rect = new Rect(position.x, position.y, size.x, size.y);
            _listSizes.Add(rect);

            if (_scrollRect.vertical)
            {
                position.y += size.y + _space;
                // max holds the end of the last slot plus trailing spacing and end padding.
                max = position.y + _verticalLayoutGroup.padding.bottom;
            }
            else
            {
                position.x += size.x + _space;
                max = position.x + _horizontalLayoutGroup.padding.right;
            }

            if (InfinityMode)
            {
                // Only the first copy's extent is kept, as the jump distance.
                if (i < _numberItem)
                {
                    _maxSizeAllCell = max;
                }
            }
        }

        // The content is sized to the last slot's end plus end padding, and never shorter than the
        // viewport.
        if (_scrollRect.vertical)
        {
            _scrollRect.content.sizeDelta = new Vector2(_scrollRect.content.sizeDelta.x, 
                Mathf.Max(_listSizes.Last().yMax + _verticalLayoutGroup.padding.bottom, rectTransformSize));
        }
        else
        {
            _scrollRect.content.sizeDelta = new Vector2(
                Mathf.Max(_listSizes.Last().xMax + _horizontalLayoutGroup.padding.right, rectTransformSize),
                _scrollRect.content.sizeDelta.y);
        }

        _isRefresh = true;

        if (InfinityMode && _listSizes.Count > 0)
        {
            // Unrestricted movement lets the content pass the ends while RefreshScroll wraps it
            // back.
            _scrollRect.movementType = ScrollRect.MovementType.Unrestricted;
            _loopFirstCellIndex = 2;
            _loopLastCellIndex = (_numberItem * 2) - 2;
            
            if (_scrollRect.vertical)
            {
                _loopFirstJumpTrigger = _listSizes[_loopFirstCellIndex].yMin;
                _loopLastJumpTrigger = _listSizes[_loopLastCellIndex].yMin;
                _loopFirstScrollPosition = _listSizes[_loopFirstCellIndex + _numberItem].yMin;
                _loopLastScrollPosition = _listSizes[_loopLastCellIndex - _numberItem].yMin;
            }
            else
            {
                _loopFirstJumpTrigger = _listSizes[_loopFirstCellIndex].xMin;
                _loopLastJumpTrigger = _listSizes[_loopLastCellIndex].xMin;
                _loopFirstScrollPosition = _listSizes[_loopFirstCellIndex + _numberItem].xMin;
                _loopLastScrollPosition = _listSizes[_loopLastCellIndex - _numberItem].xMin;
            }
        }
    }
    
    private void Awake()
    {
        Init();
    }
    
    private void Init()
    {
        if (_init)
        {
            return;
        }
        _init = true;

        _scrollRect = GetComponent<ScrollRect>();
        _movementType = _scrollRect.movementType;
        // The content pivot goes to the top for vertical lists and to the left for horizontal
        // ones, so the anchored position measures the distance scrolled from the start, which
        // viewOffset relies on.
        if (_scrollRect.vertical)
        {
            _scrollRect.content.pivot = new Vector2(0.5f, 1);
        }
        else
        {
            _scrollRect.content.pivot = new Vector2(0f, 0.5f);
        }
        _scrollRect.content.localScale = Vector3.one;
        // Parented to this object and deactivated, so anything placed under it is hidden.
        _poolPlace = new GameObject("Pool Place", typeof(RectTransform)).transform as RectTransform;
        _poolPlace.transform.SetParent(transform);
        _poolPlace.gameObject.SetActive(false);

        // Both spacers become the last children of the content, paddingFirst before paddingLast;
        // views are later placed between them.
        _paddingFirst = new GameObject("Padding First", typeof(RectTransform)).AddComponent<LayoutElement>();
        _paddingFirst.transform.SetParent(_scrollRect.content);
        _paddingFirst.transform.localScale = Vector3.one;

        _paddingLast = new GameObject("Padding Last", typeof(RectTransform)).AddComponent<LayoutElement>();
        _paddingLast.transform.SetParent(_scrollRect.content);
        _paddingLast.transform.localScale = Vector3.one;

        // The content must carry the layout group for the scroll axis; its spacing is the gap used
        // in every slot computation.
        if (_scrollRect.vertical)
        {
            _verticalLayoutGroup = _scrollRect.content.GetComponent<VerticalLayoutGroup>();
            _space = _verticalLayoutGroup.spacing;
        }
        else
        {
            _horizontalLayoutGroup = _scrollRect.content.GetComponent<HorizontalLayoutGroup>();
            _space = _horizontalLayoutGroup.spacing;
        }

        // Each assigned scrollbar is given a CanvasGroup if it lacks one.
        if (_scrollRect.verticalScrollbar != null)
        {
            _verticalCanvasGroup = _scrollRect.verticalScrollbar.gameObject.GetComponent<CanvasGroup>();
            if (_verticalCanvasGroup == null)
            {
                _verticalCanvasGroup =
                    _scrollRect.verticalScrollbar.gameObject.AddComponent<CanvasGroup>();
            }
        }

        if (_scrollRect.horizontalScrollbar != null)
        {
            _horizontalCanvasGroup = _scrollRect.horizontalScrollbar.gameObject.GetComponent<CanvasGroup>();
            if (_horizontalCanvasGroup == null)
            {
                _horizontalCanvasGroup =
                    _scrollRect.horizontalScrollbar.gameObject.AddComponent<CanvasGroup>();
            }
        }
    }
    
    private void LateUpdate()
    {
        // Starts a refresh whenever one is pending and slots exist; RefreshScroll itself waits for
        // the end of the frame.
        if (_init && _isRefresh && _listSizes.Count > 0)
        {
            StartCoroutine(RefreshScroll());
        }

        if (_isScrollNormalizedPosition)
        {
            _isScrollNormalizedPosition = false;
            StartCoroutine(ThreadUpdateScroll());
        }

        // Runs once after a released drag, as soon as the speed falls to VelocityToSnap or below.
        if (Snap && _isCheckStopMovement && !_isDrag)
        {
            if (Vector2.Distance(_scrollRect.velocity, Vector2.zero) <= VelocityToSnap)
            {
                _isCheckStopMovement = false;

                // A restricted list resting at or past either end is not tweened, so the snap does
                // not pull it off the edge; the nearest item is still reported as the centre.
                if (_scrollRect.movementType != ScrollRect.MovementType.Unrestricted && _scrollRect.vertical)
                {
                    if (_scrollRect.verticalNormalizedPosition <= 0 || _scrollRect.verticalNormalizedPosition >= 1)
                    {
                        OnStopMovement(false);
                        return;
                    }
                }

                if (_scrollRect.movementType != ScrollRect.MovementType.Unrestricted && _scrollRect.horizontal)
                {
                    if (_scrollRect.horizontalNormalizedPosition <= 0 || _scrollRect.horizontalNormalizedPosition >= 1)
                    {
                        OnStopMovement(false);
                        return;
                    }
                }
                OnStopMovement();
            }
        }
    }

    /// <summary>
    /// The previous centre item is told it lost the centre before the new one is told it gained it.
    /// </summary>
    private void SetCenterItem(IEnhancedScrollItem item)
    {
        if (_centerItem != null)
        {
            _centerItem.OnOverCenter();
        }
        _centerItem = item;
        _centerItem.OnCenter();
    }

    private void OnEnable()
    {
        // Awake runs before OnEnable, so _scrollRect is set here; scroll value changes only flag a
        // refresh, and the work waits for LateUpdate.
        _scrollRect.onValueChanged.AddListener(OnValueChangedHandler);
    }

    private void OnDisable()
    {
        _scrollRect.onValueChanged.RemoveListener(OnValueChangedHandler);
        // Clears the drag state so a disable in the middle of a drag does not block later snaps.
        _isDrag = false;
    }

    private void OnValueChangedHandler(Vector2 value)
    {
        _isRefresh = true;
    }

    private IEnumerator ThreadUpdateScroll()
    {
        yield return new WaitForEndOfFrame();
        if (_scrollRect.vertical)
        {
            _scrollRect.verticalNormalizedPosition = _scrollNormalizedPosition;
        }
        else
        {
            _scrollRect.horizontalNormalizedPosition = _scrollNormalizedPosition;
        }
    }

    /// <summary>
    /// Derives the scroll position again, applies the infinity wraparound, computes the visible
    /// slot range and brings the views in line with it.
    /// </summary>
    private IEnumerator RefreshScroll(bool checkDrag = false)
    {
        yield return new WaitForEndOfFrame();
        
        bool needUpdate = false;
        if (_scrollRect.vertical)
        {
            // Inverse of the ScrollPosition setter: a vertical normalized 0.75 with 600 scrollable
            // gives 150.
            _scrollPosition = (1 - _scrollRect.verticalNormalizedPosition) * scrollSize;
        }
        else
        {
            _scrollPosition = (_scrollRect.horizontalNormalizedPosition) * scrollSize;
        }

        Vector2 velocity = Vector2.one;

        // Passing the first trigger moves the content forward by one copy length, and passing the
        // last moves it back, so the same items show from a neighbouring copy. Velocity is read
        // before the jump and written back after it, so the fling carries on.
        if (InfinityMode)
        {
            if (_scrollPosition < _loopFirstJumpTrigger)
            {
                velocity = _scrollRect.velocity;
                ScrollPosition += _maxSizeAllCell;
                _scrollRect.velocity = velocity;
                needUpdate = true;
            }
            else if (_scrollPosition > _loopLastJumpTrigger)
            {
                velocity = _scrollRect.velocity;
                ScrollPosition -= _maxSizeAllCell;
                _scrollRect.velocity = velocity;
                needUpdate = true;
            }

            // While dragging, the ScrollRect's drag is ended and begun again with the last pointer
            // event, so it measures from the current content position, including one just shifted
            // by a jump.
            if (IsDrag)
            {
                _scrollRect.OnEndDrag(_pointerEventData);
                _scrollRect.OnBeginDrag(_pointerEventData);
            }
        }

        GetStartEndIndex(out _start, out _end);
        if (_start != _oldStart || _end != _oldEnd)
        {
            _oldStart = _start;
            _oldEnd = _end;

            // Views outside the range are pooled, and PushPool removes them from _listView, so i
            // only advances past kept views. The kept slot indices stay in ascending order.
            int i = 0;
            SmallList<int> smallList = new SmallList<int>();
            while (i < _listView.Count)
            {
                if (_listView[i].Index < _start || _listView[i].Index > _end)
                {
                    PushPool(_listView[i]);
                }
                else
                {
                    smallList.Add(_listView[i].Index);
                    i++;
                }
            }

            // With no view kept, every slot in range is added at the back, in order.
            if (smallList.Count == 0)
            {
                for (int j = _start; j <= _end; j++)
                {
                    AddItemToView(j, IndexType.Last);
                }
            }
            else
            {
                // Slots after the last kept view are appended in ascending order, and slots before
                // the first kept view are prepended in descending order, so each new view lands in
                // front of the previous one and _listView stays sorted.
                for (int j = _start; j <= _end; j++)
                {
                    if (j > smallList.Last())
                    {
                        AddItemToView(j, IndexType.Last);
                    }
                }

                for (int j = _end; j >= _start; j--)
                {
                    if (j < smallList.First())
                    {
                        AddItemToView(j, IndexType.First);
                    }
                }
            }

            SetPadding();
        }

        if (needUpdate)
        {
            // After a jump the layout is rebuilt straight away rather than waiting for the next
            // layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_scrollRect.content);
        }
        _isRefresh = false;
    }

    /// <summary>
    /// The layout group puts its spacing between each spacer and the view next to it, so each
    /// spacer is one spacing shorter than the gap it fills. With spacing 10, 100-tall slots and
    /// start slot 3 at 330, paddingFirst is 330-10-0=320. A spacer of zero or less is deactivated,
    /// and the layout group skips inactive children.
    /// </summary>
    private void SetPadding()
    {
        if (_scrollRect.vertical)
        {
            _paddingFirst.preferredHeight = _listSizes[_oldStart].yMin - _space - _listSizes.First().yMin;
            _paddingFirst.gameObject.SetActive(_paddingFirst.preferredHeight > 0);
            _paddingLast.preferredHeight = _listSizes.Last().yMax - _listSizes[_oldEnd].yMax - _space;
            _paddingLast.gameObject.SetActive(_paddingLast.preferredHeight > 0);
        }
        else
        {
            _paddingFirst.preferredWidth = _listSizes[_oldStart].xMin - _space - _listSizes.First().xMin;
            _paddingFirst.gameObject.SetActive(_paddingFirst.preferredWidth > 0);
            _paddingLast.preferredWidth = _listSizes.Last().xMax - _listSizes[_oldEnd].xMax - _space;
            _paddingLast.gameObject.SetActive(_paddingLast.preferredWidth > 0);
        }
    }

    /// <summary>
    /// Takes a pooled view of the type the delegate names, or creates one, fills it, and puts it at
    /// the front after paddingFirst or at the back before paddingLast, in _listView and in the
    /// sibling order alike.
    /// </summary>
    private void AddItemToView(int index, IndexType indexType)
    {
        int dataIndex = index;
        if (InfinityMode)
        {
            dataIndex %= _numberItem;
        }
        IEnhancedScrollItem item = GetItem(_delegate.GetType(this, dataIndex));
        item.transform.SetParent(_scrollRect.content);
        item.transform.localScale = Vector3.one;
        // Index is the layout slot. The delegate receives the data index, for the type and the data
        // alike, which wraps in infinity mode.
        item.Index = index;
        _delegate.SetData(this, item, dataIndex);

        switch (indexType)
        {
            case IndexType.First:
            {
                _listView.AddStart(item);
                item.transform.SetSiblingIndex(_paddingFirst.transform.GetSiblingIndex() + 1);
            }
                break;
            case IndexType.Last:
            {
                _listView.Add(item);
                // Taking paddingLast's sibling index puts the view in its place and moves
                // paddingLast one step later.
                item.transform.SetSiblingIndex(_paddingLast.transform.GetSiblingIndex());
            }
                break;
        }
    }

    /// <summary>
    /// A new view has this scroll set on it and is activated; a pooled view is reused as it is.
    /// </summary>
    private IEnhancedScrollItem GetItem(Type type)
    {
        IEnhancedScrollItem item = PullPool(type);
        if (item == null)
        {
            item = _delegate.CreateObject(this, type);
            item.SetScrollRect(this);
            item.transform.gameObject.SetActive(true);
        }
        return item;
    }

    /// <summary>
    /// Returns the first pooled view whose runtime type equals the requested type and removes it
    /// from the pool, or returns null when none matches.
    /// </summary>
    private IEnhancedScrollItem PullPool(Type type)
    {
        if (_pools.Count > 0)
        {
            for (int i = 0; i < _pools.Count; i++)
            {
                IEnhancedScrollItem item = _pools[i];
                if (item.GetType() == type)
                {
                    _pools.RemoveAt(i);
                    return item;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Moves the view under the inactive pool place, resets its slot index to 0 and lets it react
    /// through OnDeactive.
    /// </summary>
    private void PushPool(IEnhancedScrollItem item)
    {
        _listView.Remove(item);
        _pools.Insert(item, 0);
        item.transform.SetParent(_poolPlace);
        item.Index = 0;
        item.OnDeactive();
    }

    private void PushAllPool()
    {
        // Walks backwards because PushPool removes each view from _listView.
        for (int i = _listView.Count - 1; i >= 0; i--)
        {
            PushPool(_listView[i]);
        }
    }

    private void GetStartEndIndex(out int start, out int end)
    {
        // start is the first slot ending at or after the view's leading edge, and end is the first
        // slot whose end plus spacing reaches the trailing edge.
        start = GetIndexAtPos(_scrollRect.vertical ? viewOffset.yMin : viewOffset.xMin, 0, _listSizes.Count - 1, false);
        end = GetIndexAtPos(_scrollRect.vertical ? viewOffset.yMax : viewOffset.xMax, 0, _listSizes.Count - 1, true);
    }

    /// <summary>
    /// Binary search for the lowest slot in startIndex..endIndex whose end (plus spacing when
    /// isEnd) is at or past position, or endIndex when none is. With 100-tall slots, spacing 10 and
    /// a view from 250 to 650, start is slot 2 and end is slot 5.
    /// </summary>
    private int GetIndexAtPos(float position, int startIndex, int endIndex, bool isEnd)
    {
        if (startIndex >= endIndex)
        {
            return startIndex;
        }

        int index = (startIndex + endIndex) / 2;
        if ((_scrollRect.vertical ? _listSizes[index].yMax : _listSizes[index].xMax) + (isEnd ? _space : 0) >=
            position)
        {
            return GetIndexAtPos(position, startIndex, index, isEnd);
        }

        return GetIndexAtPos(position, index + 1, endIndex, isEnd);
    }

    #endregion
    
    #region IBeginDragHandler

    /// <summary>
    /// In infinity mode, begins sampling the pointer for the release velocity.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        _isDrag = true;
        if (InfinityMode)
        {
            _oldPosition = eventData.position;
            _timeCount = Time.time;
        }
    }

    #endregion

    #region IDragHandler

    /// <summary>
    /// In infinity mode, keeps the latest event for RefreshScroll and samples the pointer position
    /// again at most every 0.05 s, so the release velocity reflects recent motion.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (InfinityMode)
        {
            _pointerEventData = eventData;
            if (Time.time - _timeCount > 0.05f)
            {
                _timeCount = Time.time;
                _oldPosition = eventData.position;
            }
        }
    }

    #endregion

    #region IEndDragHandler

    /// <summary>
    /// Arms the snap check. In infinity mode the ScrollRect velocity is replaced by the pointer
    /// movement since the last sample, along the scroll axis only, times BOOST.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        _isCheckStopMovement = true;
        _isDrag = false;
        if (InfinityMode)
        {
            _velocity = eventData.position - _oldPosition;
            if (_scrollRect.vertical)
            {
                _velocity.x = 0;
            }
            else
            {
                _velocity.y = 0;
            }
            _scrollRect.velocity = _velocity * BOOST;
        }
    }

    #endregion

    #region IPointerDownHandler

    /// <summary>
    /// A press cancels any pending snap check; only a later drag release arms it again.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        _pointerEventData = eventData;
        _isCheckStopMovement = false;
    }

    #endregion

    /// <summary>
    /// Finds the slot whose centre is nearest the view centre and, when hasStopScroll is set,
    /// tweens it to the middle as FixCenterItem does. Either way it is reported and becomes the
    /// centre item.
    /// </summary>
    private void OnStopMovement(bool hasStopScroll = true)
    {
        int currentIndex = FindCurrentIndexItem();
        if (currentIndex != -1)
        {
            if (hasStopScroll)
            {
                Rect item = _listSizes[currentIndex];
                // As in FixCenterItem, the vertical sign is turned.
                float offset = _scrollRect.vertical ? _viewOffset.height / 2 - item.center.y : item.center.x - _viewOffset.width / 2;
                float pos = ContentPosition;
                _scrollRect.StopMovement();

                DOTween.Kill(transform, false);
                DOTween.To(() => pos, x =>
                {
                    float delta = x - pos;
                    pos = x;
                    ContentPosition += delta;
                }, -offset, SnapTime).SetTarget(transform);
            }

            OnCenterItem(currentIndex % _numberItem);
            CenterIndex = currentIndex % _numberItem;
            // Views hold layout slots, so the view is found by the slot, not the wrapped data index.
            IEnhancedScrollItem centerView = FindItemByIndex(currentIndex);
            SetCenterItem(centerView);
        }
    }

    private IEnhancedScrollItem FindItemByIndex(int index)
    {
        for (int i = 0; i < _listView.Count; i++)
        {
            if (_listView[i].Index == index)
            {
                return _listView[i];
            }
        }
        return null;
    }

    private Rect? FindItemNearest()
    {
        if (_start > _end)
        {
            return null;
        }
        Rect candidate;
        Vector2 center = _viewOffset.center;
        Rect rect = _listSizes[_start];
        for (int i = _start; i <= _end; i++)
        {
            candidate = _listSizes[i];
            if (Vector2.Distance(center, rect.center) > Vector2.Distance(center, candidate.center))
            {
                rect = candidate;
            }
        }
        return rect;
    }

    /// <summary>
    /// Scans the visible range for the slot whose centre is closest to the cached view centre; on a
    /// tie the lower slot wins. Returns -1 when _start is past _end.
    /// </summary>
    public int FindCurrentIndexItem()
    {
        if (_start > _end)
        {
            return -1;
        }
        Rect candidate;
        Vector2 center = _viewOffset.center;
        int index = _start;
        Rect rect = _listSizes[index];
        for (int i = _start; i <= _end; i++)
        {
            candidate = _listSizes[i];
            if (Vector2.Distance(center, rect.center) > Vector2.Distance(center, candidate.center))
            {
                rect = candidate;
                index = i;
            }
        }
        return index;
    }

    /// <summary>
    /// Subclasses may override this; the base version raises CenterItemHandler.
    /// </summary>
    protected virtual void OnCenterItem(int index)
    {
        CenterItemHandler?.Invoke(this, new CenterItemEventArgs(index));
    }

    /// <summary>
    /// Where AddItemToView places a new view: First after paddingFirst, Last before paddingLast.
    /// </summary>
    private enum IndexType
    {
        First, Last
    }
}

/// <summary>
/// Carries the data index of the item that became the centre.
/// </summary>
public class CenterItemEventArgs : EventArgs
{
    public CenterItemEventArgs(int index)
    {
        Index = index;
    }

    public int Index { get; private set; }
}
