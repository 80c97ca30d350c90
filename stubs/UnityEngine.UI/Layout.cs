// Stand-in for Unity's UnityEngine.UI layout (LayoutElement, layout groups, LayoutRebuilder): stacks children in a row or column.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Preferred size given to the layout group. A negative value means unset.</summary>
    public class LayoutElement : UIBehaviour
    {
        [SerializeField] private float m_PreferredWidth = -1f;
        [SerializeField] private float m_PreferredHeight = -1f;

        public float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
        public float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();

        private int _lastSignature;
        private bool _laidOut;

        public RectOffset padding
        {
            get { return m_Padding; }
            set { m_Padding = value; }
        }

        protected RectTransform rectTransform => transform as RectTransform;

        /// <summary>
        /// The engine lays out before drawing, whenever something changed. Here that check runs
        /// after each frame's Update: the layout is redone when the children, their active state,
        /// their sizes or the group's settings differ from the last layout. Children placed by
        /// other code (tweens) are left alone while nothing changes.
        /// </summary>
        private void LateUpdate()
        {
            int signature = Signature();
            if (_laidOut && signature == _lastSignature) return;
            SetLayout();
        }

        internal void SetLayout()
        {
            Arrange();
            _lastSignature = Signature();
            _laidOut = true;
        }

        protected abstract void Arrange();

        protected virtual int Signature()
        {
            HashCode hash = new HashCode();
            RectTransform rt = rectTransform;
            if (rt != null)
            {
                hash.Add(rt.rect.width);
                hash.Add(rt.rect.height);
            }
            hash.Add(m_Padding.left);
            hash.Add(m_Padding.right);
            hash.Add(m_Padding.top);
            hash.Add(m_Padding.bottom);
            foreach (RectTransform child in LayoutChildren())
            {
                hash.Add(child);
                LayoutElement element = Element(child);
                if (element != null)
                {
                    hash.Add(element.preferredWidth);
                    hash.Add(element.preferredHeight);
                }
                hash.Add(child.rect.width);
                hash.Add(child.rect.height);
            }
            return hash.ToHashCode();
        }

        /// <summary>Active RectTransform children in sibling order.</summary>
        protected List<RectTransform> LayoutChildren()
        {
            List<RectTransform> list = new List<RectTransform>();
            foreach (Transform child in transform)
            {
                if (child is RectTransform rt && child.gameObject.activeSelf) list.Add(rt);
            }
            return list;
        }

        protected static LayoutElement Element(RectTransform child)
        {
            LayoutElement element = child.GetComponent<LayoutElement>();
            return element != null && element.enabled ? element : null;
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;

        public float spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        protected override int Signature()
        {
            return HashCode.Combine(base.Signature(), m_Spacing);
        }

        /// <summary>
        /// Places the children one after another from the top (vertical) or the left (horizontal)
        /// edge inside the padding, with spacing between them, aligned to the upper left. A child
        /// with a LayoutElement preferred size along the axis is resized to it; other children keep
        /// their size.
        /// </summary>
        protected void ArrangeAlong(bool vertical)
        {
            RectTransform rt = rectTransform;
            if (rt == null) return;
            Rect area = rt.rect;
            float cursor = vertical ? m_Padding.top : m_Padding.left;
            bool first = true;
            foreach (RectTransform child in LayoutChildren())
            {
                if (!first) cursor += m_Spacing;
                first = false;

                LayoutElement element = Element(child);
                float preferred = element == null ? -1f : (vertical ? element.preferredHeight : element.preferredWidth);
                if (preferred >= 0f)
                {
                    child.SetSizeWithCurrentAnchors(vertical ? RectTransform.Axis.Vertical : RectTransform.Axis.Horizontal, preferred);
                }

                Rect r = child.rect;
                Vector2 pivot = child.pivot;
                Vector3 scale = child.localScale;
                float width = r.width * scale.x;
                float height = r.height * scale.y;
                Vector3 p = child.localPosition;
                if (vertical)
                {
                    p.x = area.xMin + m_Padding.left + width * pivot.x;
                    p.y = area.yMax - cursor - height * (1f - pivot.y);
                    cursor += height;
                }
                else
                {
                    p.x = area.xMin + cursor + width * pivot.x;
                    p.y = area.yMax - m_Padding.top - height * (1f - pivot.y);
                    cursor += width;
                }
                child.localPosition = p;
            }
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override void Arrange() => ArrangeAlong(true);
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override void Arrange() => ArrangeAlong(false);
    }

    public static class LayoutRebuilder
    {
        /// <summary>Lays out at once the enabled layout groups on this object and below it, parents first.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            Rebuild(layoutRoot);
        }

        private static void Rebuild(Transform t)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (LayoutGroup group in t.GetComponents<LayoutGroup>())
            {
                if (group.enabled) group.SetLayout();
            }
            foreach (Transform child in t)
            {
                Rebuild(child);
            }
        }
    }
}
