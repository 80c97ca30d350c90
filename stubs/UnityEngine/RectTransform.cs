// Stand-in for Unity's UnityEngine.RectTransform (engine): anchors, pivot, anchoredPosition and sizeDelta over a parent rect, no layout driving.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        internal Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 _anchoredPosition;
        internal Vector2 _sizeDelta = new Vector2(100f, 100f);
        internal Vector2 _pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin
        {
            get { return _anchorMin; }
            set { _anchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return _anchorMax; }
            set { _anchorMax = value; }
        }

        public Vector2 anchoredPosition
        {
            get { return _anchoredPosition; }
            set { _anchoredPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set { _sizeDelta = value; }
        }

        public Vector2 pivot
        {
            get { return _pivot; }
            set { _pivot = value; }
        }

        // Lower-left corner relative to the lower-left anchor.
        public Vector2 offsetMin
        {
            get
            {
                return new Vector2(_anchoredPosition.x - _sizeDelta.x * _pivot.x,
                                   _anchoredPosition.y - _sizeDelta.y * _pivot.y);
            }
            set
            {
                Vector2 cur = offsetMin;
                float dx = value.x - cur.x, dy = value.y - cur.y;
                _sizeDelta = new Vector2(_sizeDelta.x - dx, _sizeDelta.y - dy);
                _anchoredPosition = new Vector2(_anchoredPosition.x + dx * (1f - _pivot.x),
                                                _anchoredPosition.y + dy * (1f - _pivot.y));
            }
        }

        // Upper-right corner relative to the upper-right anchor.
        public Vector2 offsetMax
        {
            get
            {
                return new Vector2(_anchoredPosition.x + _sizeDelta.x * (1f - _pivot.x),
                                   _anchoredPosition.y + _sizeDelta.y * (1f - _pivot.y));
            }
            set
            {
                Vector2 cur = offsetMax;
                float dx = value.x - cur.x, dy = value.y - cur.y;
                _sizeDelta = new Vector2(_sizeDelta.x + dx, _sizeDelta.y + dy);
                _anchoredPosition = new Vector2(_anchoredPosition.x + dx * _pivot.x,
                                                _anchoredPosition.y + dy * _pivot.y);
            }
        }

        // The rectangle in local space, relative to the pivot.
        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 ps = ParentSize();
            if (axis == Axis.Horizontal)
                _sizeDelta = new Vector2(size - ps.x * (_anchorMax.x - _anchorMin.x), _sizeDelta.y);
            else
                _sizeDelta = new Vector2(_sizeDelta.x, size - ps.y * (_anchorMax.y - _anchorMin.y));
        }

        private Vector2 Size()
        {
            Vector2 ps = ParentSize();
            return new Vector2(ps.x * (_anchorMax.x - _anchorMin.x) + _sizeDelta.x,
                               ps.y * (_anchorMax.y - _anchorMin.y) + _sizeDelta.y);
        }

        private Vector2 ParentSize()
        {
            RectTransform p = _parent as RectTransform;
            return (object)p == null ? Vector2.zero : p.Size();
        }

        // The point of the parent rect (in the parent's local space) that anchoredPosition is measured from.
        private Vector2 AnchorReference()
        {
            RectTransform p = _parent as RectTransform;
            if ((object)p == null) return Vector2.zero;
            Rect pr = p.rect;
            float ax = _anchorMin.x + (_anchorMax.x - _anchorMin.x) * _pivot.x;
            float ay = _anchorMin.y + (_anchorMax.y - _anchorMin.y) * _pivot.y;
            return new Vector2(pr.x + pr.width * ax, pr.y + pr.height * ay);
        }

        internal override Vector3 GetLocalPosition()
        {
            Vector2 r = AnchorReference();
            return new Vector3(r.x + _anchoredPosition.x, r.y + _anchoredPosition.y, _localPosition.z);
        }

        internal override void SetLocalPosition(Vector3 value)
        {
            Vector2 r = AnchorReference();
            _anchoredPosition = new Vector2(value.x - r.x, value.y - r.y);
            _localPosition = new Vector3(0f, 0f, value.z);
        }

        internal override void CopyLocalState(Transform src)
        {
            base.CopyLocalState(src);
            RectTransform r = src as RectTransform;
            if ((object)r == null) return;
            _anchorMin = r._anchorMin;
            _anchorMax = r._anchorMax;
            _anchoredPosition = r._anchoredPosition;
            _sizeDelta = r._sizeDelta;
            _pivot = r._pivot;
        }
    }
}
