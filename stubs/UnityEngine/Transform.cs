// Stand-in for Unity's UnityEngine.Transform (engine): hierarchy and positions (rotation about z only), no rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        internal Vector3 _localPosition;
        internal Vector3 _localEuler;
        internal Vector3 _localScale = new Vector3(1f, 1f, 1f);

        // ---- hierarchy ----

        public Transform parent
        {
            get { return _parent; }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= _children.Count) throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
            return _children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p != null && p._destroyed) p = null;
            if (ReferenceEquals(p, _parent)) return;
            for (Transform t = p; (object)t != null; t = t._parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: cannot make '" + name + "' a child of itself or of its own children");
                    return;
                }
            }

            Vector3 worldPos = Vector3.zero, worldEuler = Vector3.zero, worldScale = Vector3.one;
            if (worldPositionStays)
            {
                worldPos = position;
                worldEuler = WorldEulerRaw();
                worldScale = lossyScale;
            }

            if ((object)_parent != null) _parent._children.Remove(this);
            _parent = p;
            if ((object)p != null)
            {
                p._children.Add(this);
                Lifecycle.MoveUnder(gameObject, p.gameObject);
            }

            if (worldPositionStays)
            {
                position = worldPos;
                Vector3 pe = (object)p != null ? p.WorldEulerRaw() : Vector3.zero;
                _localEuler = worldEuler - pe;
                Vector3 ps = (object)p != null ? p.lossyScale : Vector3.one;
                _localScale = new Vector3(SafeDiv(worldScale.x, ps.x), SafeDiv(worldScale.y, ps.y), SafeDiv(worldScale.z, ps.z));
            }

            Lifecycle.RefreshTree(gameObject);
        }

        public int GetSiblingIndex()
        {
            return (object)_parent == null ? 0 : _parent._children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if ((object)_parent == null) return;
            List<Transform> list = _parent._children;
            list.Remove(this);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            if ((object)_parent != null) SetSiblingIndex(_parent._children.Count);
        }

        // ---- local state ----

        internal virtual Vector3 GetLocalPosition()
        {
            return _localPosition;
        }

        internal virtual void SetLocalPosition(Vector3 value)
        {
            _localPosition = value;
        }

        public Vector3 localPosition
        {
            get { return GetLocalPosition(); }
            set { SetLocalPosition(value); }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return Normalize(_localEuler); }
            set { _localEuler = value; }
        }

        // ---- world state ----

        public Vector3 position
        {
            get { return (object)_parent == null ? GetLocalPosition() : _parent.TransformPoint(GetLocalPosition()); }
            set { SetLocalPosition((object)_parent == null ? value : _parent.InverseTransformPoint(value)); }
        }

        public Vector3 eulerAngles
        {
            get { return Normalize(WorldEulerRaw()); }
            set
            {
                Vector3 pe = (object)_parent != null ? _parent.WorldEulerRaw() : Vector3.zero;
                _localEuler = value - pe;
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = _localScale;
                for (Transform t = _parent; (object)t != null; t = t._parent)
                {
                    s = new Vector3(s.x * t._localScale.x, s.y * t._localScale.y, s.z * t._localScale.z);
                }
                return s;
            }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 q = LocalToParent(point);
            return (object)_parent == null ? q : _parent.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 q = (object)_parent == null ? point : _parent.InverseTransformPoint(point);
            return ParentToLocal(q);
        }

        public void Translate(Vector3 translation)
        {
            position = position + RotateZ(translation, WorldEulerRaw().z);
        }

        public void Rotate(Vector3 eulers)
        {
            _localEuler = _localEuler + eulers;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        // ---- helpers ----

        internal Vector3 WorldEulerRaw()
        {
            Vector3 e = _localEuler;
            for (Transform t = _parent; (object)t != null; t = t._parent) e = e + t._localEuler;
            return e;
        }

        private Vector3 LocalToParent(Vector3 p)
        {
            Vector3 s = new Vector3(p.x * _localScale.x, p.y * _localScale.y, p.z * _localScale.z);
            return RotateZ(s, _localEuler.z) + GetLocalPosition();
        }

        private Vector3 ParentToLocal(Vector3 q)
        {
            Vector3 d = RotateZ(q - GetLocalPosition(), -_localEuler.z);
            return new Vector3(SafeDiv(d.x, _localScale.x), SafeDiv(d.y, _localScale.y), SafeDiv(d.z, _localScale.z));
        }

        internal static Vector3 RotateZ(Vector3 v, float degrees)
        {
            if (degrees == 0f) return v;
            double r = degrees * Math.PI / 180.0;
            double c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        private static float SafeDiv(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        private static float NormalizeAngle(float a)
        {
            a %= 360f;
            if (a < 0f) a += 360f;
            if (a >= 360f) a -= 360f;
            return a;
        }

        private static Vector3 Normalize(Vector3 e)
        {
            return new Vector3(NormalizeAngle(e.x), NormalizeAngle(e.y), NormalizeAngle(e.z));
        }

        // Copies hierarchy links and local state from the Transform this one replaces.
        internal virtual void TakeOver(Transform old)
        {
            _parent = old._parent;
            if ((object)_parent != null)
            {
                int i = _parent._children.IndexOf(old);
                if (i >= 0) _parent._children[i] = this;
            }
            foreach (Transform child in old._children)
            {
                _children.Add(child);
                child._parent = this;
            }
            old._children.Clear();
            old._parent = null;
            _localEuler = old._localEuler;
            _localScale = old._localScale;
            SetLocalPosition(old._localPosition);
        }

        // Copies local state (not the hierarchy) from another Transform, for Instantiate.
        internal virtual void CopyLocalState(Transform src)
        {
            _localPosition = src._localPosition;
            _localEuler = src._localEuler;
            _localScale = src._localScale;
        }
    }
}
