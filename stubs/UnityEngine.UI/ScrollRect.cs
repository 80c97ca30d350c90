// Stand-in for Unity's UnityEngine.UI.ScrollRect: drags, inertia and bounds move the content; no rendering or scrollbars.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Moves the content RectTransform (through its anchoredPosition) inside the viewport. Bounds
    /// are compared in the viewport's local space, with the content placed by its localPosition and
    /// rect; a content smaller than the viewport counts as viewport-sized, grown around its pivot.
    /// The pointer is taken in screen pixels, which equal UI units on this canvas. Once per frame
    /// (LateUpdate) inertia and the movement type are applied and onValueChanged is raised with the
    /// normalized position if the content moved or a size changed since the last report.
    /// </summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped,
        }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] private float m_Elasticity = 0.1f;
        [SerializeField] private bool m_Inertia = true;
        [SerializeField] private float m_DecelerationRate = 0.135f;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private Scrollbar m_HorizontalScrollbar;
        [SerializeField] private Scrollbar m_VerticalScrollbar;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        private Vector2 _velocity;
        private bool _dragging;
        private Vector2 _pointerStart;
        private Vector2 _contentStart;
        private bool _hasReported;
        private Vector2 _prevPosition;
        private Vector2 _prevContentSize;
        private Vector2 _prevViewSize;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
        /// <summary>Time scale, in seconds, of the return into bounds for Elastic movement.</summary>
        public float elasticity { get { return m_Elasticity; } set { m_Elasticity = value; } }
        public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }
        /// <summary>Fraction of the velocity left after one second of free movement.</summary>
        public float decelerationRate { get { return m_DecelerationRate; } set { m_DecelerationRate = value; } }
        public Scrollbar horizontalScrollbar { get { return m_HorizontalScrollbar; } set { m_HorizontalScrollbar = value; } }
        public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>Content speed in UI units per second.</summary>
        public Vector2 velocity { get { return _velocity; } set { _velocity = value; } }

        /// <summary>0 when the content's left (bottom) edge is at the viewport's left (bottom) edge,
        /// 1 when its right (top) edge is at the viewport's right (top) edge. When the content is not
        /// larger than the viewport it is 0 or 1. Setting it moves the content and zeroes the velocity
        /// on that axis.</summary>
        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                SetNormalized(value.x, 0);
                SetNormalized(value.y, 1);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalized(0); }
            set { SetNormalized(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalized(1); }
            set { SetNormalized(value, 1); }
        }

        public void StopMovement()
        {
            _velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!IsActive() || m_Content == null) return;
            _pointerStart = eventData.position;
            _contentStart = m_Content.anchoredPosition;
            _dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!_dragging || !IsActive() || m_Content == null) return;

            Vector2 position = _contentStart + (eventData.position - _pointerStart);
            Vector2 offset = CalculateOffset(position - m_Content.anchoredPosition);
            position += offset;
            if (m_MovementType == MovementType.Elastic)
            {
                // Past the bounds the content follows the finger less and less.
                Vector2 viewSize = ViewRect.rect.size;
                for (int axis = 0; axis < 2; axis++)
                {
                    if (offset[axis] != 0f)
                    {
                        position[axis] += Stretch(-offset[axis], viewSize[axis]);
                    }
                }
            }
            SetContentPosition(position);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            _dragging = false;
        }

        protected override void OnDisable()
        {
            _dragging = false;
            _velocity = Vector2.zero;
            base.OnDisable();
        }

        private void LateUpdate()
        {
            if (m_Content == null) return;
            float dt = Time.deltaTime;

            Vector2 offset = CalculateOffset(Vector2.zero);
            if (!_dragging && (offset != Vector2.zero || _velocity != Vector2.zero))
            {
                Vector2 position = m_Content.anchoredPosition;
                for (int axis = 0; axis < 2; axis++)
                {
                    if (m_MovementType == MovementType.Elastic && offset[axis] != 0f)
                    {
                        // Eases back into bounds; most of the way within about one elasticity time.
                        float step = offset[axis] * (1f - (float)Math.Exp(-4f * dt / Mathf.Max(m_Elasticity, 0.0001f)));
                        if (Mathf.Abs(offset[axis] - step) < 0.01f) step = offset[axis];
                        position[axis] += step;
                        _velocity[axis] = dt > 0f ? step / dt : 0f;
                    }
                    else if (m_Inertia)
                    {
                        _velocity[axis] *= Mathf.Pow(m_DecelerationRate, dt);
                        if (Mathf.Abs(_velocity[axis]) < 1f) _velocity[axis] = 0f;
                        position[axis] += _velocity[axis] * dt;
                    }
                    else
                    {
                        _velocity[axis] = 0f;
                    }
                }

                if (m_MovementType == MovementType.Clamped)
                {
                    position += CalculateOffset(position - m_Content.anchoredPosition);
                }
                SetContentPosition(position);
            }

            if (_dragging && m_Inertia && dt > 0f)
            {
                Vector2 dragVelocity = (m_Content.anchoredPosition - _prevPosition) / dt;
                _velocity = Vector2.Lerp(_velocity, dragVelocity, dt * 10f);
            }

            Vector2 current = m_Content.anchoredPosition;
            Vector2 contentSize = m_Content.rect.size;
            Vector2 viewSizeNow = ViewRect.rect.size;
            if (!_hasReported || current != _prevPosition || contentSize != _prevContentSize || viewSizeNow != _prevViewSize)
            {
                _hasReported = true;
                _prevPosition = current;
                _prevContentSize = contentSize;
                _prevViewSize = viewSizeNow;
                m_OnValueChanged.Invoke(normalizedPosition);
            }
        }

        private RectTransform ViewRect => m_Viewport != null ? m_Viewport : transform as RectTransform;

        private static float Stretch(float overshoot, float viewSize)
        {
            if (viewSize <= 0f) return 0f;
            return overshoot * viewSize / (viewSize + 2f * Mathf.Abs(overshoot));
        }

        /// <summary>Content rect in the viewport's local space, at least as large as the viewport.</summary>
        private Rect ContentBounds(Rect view)
        {
            Rect r = m_Content.rect;
            Vector3 scale = m_Content.localScale;
            Vector2 offset = m_Content.localPosition;
            RectTransform viewRect = ViewRect;
            for (Transform t = m_Content.parent; t != null && t != viewRect; t = t.parent)
            {
                offset += (Vector2)t.localPosition;
            }

            float x = offset.x + r.xMin * scale.x;
            float y = offset.y + r.yMin * scale.y;
            float width = r.width * scale.x;
            float height = r.height * scale.y;
            Vector2 pivot = m_Content.pivot;
            if (width < view.width)
            {
                x -= (view.width - width) * pivot.x;
                width = view.width;
            }
            if (height < view.height)
            {
                y -= (view.height - height) * pivot.y;
                height = view.height;
            }
            return new Rect(x, y, width, height);
        }

        private float GetNormalized(int axis)
        {
            if (m_Content == null) return 0f;
            Rect view = ViewRect.rect;
            Rect bounds = ContentBounds(view);
            float viewMin = view.min[axis], viewSize = view.size[axis];
            float contentMin = bounds.min[axis], contentSize = bounds.size[axis];
            if (contentSize <= viewSize || Mathf.Approximately(contentSize, viewSize))
            {
                return viewMin > contentMin ? 1f : 0f;
            }
            return (viewMin - contentMin) / (contentSize - viewSize);
        }

        private void SetNormalized(float value, int axis)
        {
            if (m_Content == null) return;
            Rect view = ViewRect.rect;
            Rect bounds = ContentBounds(view);
            float hidden = bounds.size[axis] - view.size[axis];
            float targetMin = view.min[axis] - value * hidden;
            float delta = targetMin - bounds.min[axis];
            if (Mathf.Abs(delta) > 0.01f)
            {
                Vector2 position = m_Content.anchoredPosition;
                position[axis] += delta;
                m_Content.anchoredPosition = position;
                _velocity[axis] = 0f;
            }
        }

        /// <summary>Shift that would bring the content, moved by delta, back within the bounds on the
        /// scrolled axes (zero for Unrestricted).</summary>
        private Vector2 CalculateOffset(Vector2 delta)
        {
            Vector2 offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted || m_Content == null) return offset;
            Rect view = ViewRect.rect;
            Rect bounds = ContentBounds(view);
            if (m_Horizontal)
            {
                float min = bounds.xMin + delta.x, max = bounds.xMax + delta.x;
                if (min > view.xMin) offset.x = view.xMin - min;
                else if (max < view.xMax) offset.x = view.xMax - max;
            }
            if (m_Vertical)
            {
                float min = bounds.yMin + delta.y, max = bounds.yMax + delta.y;
                if (max < view.yMax) offset.y = view.yMax - max;
                else if (min > view.yMin) offset.y = view.yMin - min;
            }
            return offset;
        }

        /// <summary>Moves the content on the scrolled axes only.</summary>
        private void SetContentPosition(Vector2 position)
        {
            Vector2 current = m_Content.anchoredPosition;
            if (!m_Horizontal) position.x = current.x;
            if (!m_Vertical) position.y = current.y;
            if (position != current) m_Content.anchoredPosition = position;
        }
    }
}
