// Stand-in for Unity's UnityEngine.GameObject (engine): components, active state, scene membership.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true;
        internal bool _isAsset;
        internal bool _held;
        internal bool _dontDestroyOnLoad;
        internal bool _destroying;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Lifecycle.RegisterGameObject(this);
            AddComponentRaw(typeof(Transform));
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            if (components == null) return;
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed) return false;
                Transform t = _transform;
                while ((object)t != null)
                {
                    if (!t._gameObject._activeSelf) return false;
                    t = t._parent;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Lifecycle.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
                throw new ArgumentException("AddComponent: " + componentType + " is not a concrete Component type");
            if (_destroyed) return null;

            Component c = AddComponentRaw(componentType);
            if (c is Behaviour b) Lifecycle.BehaviourAdded(b);
            return c;
        }

        // Adds a component without any message; also turns the Transform into a RectTransform.
        internal Component AddComponentRaw(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if ((object)_transform == null)
                {
                    _transform = (Transform)Construct(componentType);
                    _components.Insert(0, _transform);
                    return _transform;
                }
                if (componentType == typeof(RectTransform) && !(_transform is RectTransform))
                {
                    Transform old = _transform;
                    RectTransform rt = (RectTransform)Construct(typeof(RectTransform));
                    rt.TakeOver(old);
                    _components[_components.IndexOf(old)] = rt;
                    _transform = rt;
                    old._destroyed = true;
                    return rt;
                }
                return _transform;
            }
            Component c = Construct(componentType);
            _components.Add(c);
            return c;
        }

        private Component Construct(Type componentType)
        {
            GameObject saved = Component.s_constructingFor;
            Component.s_constructingFor = this;
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(componentType, true);
            }
            catch (System.Reflection.TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                Component.s_constructingFor = saved;
            }
            c._gameObject = this;
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (!c._destroyed && c is T t) return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in _components)
            {
                if (!c._destroyed && c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        // This object and its descendants, depth first; inactive objects (and what is under them) only when asked.
        internal T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            // Here this method is internal, so scripts reach it only through
            // Component.GetComponentsInChildren. In Unity, GameObject.GetComponentsInChildren is
            // public and also has a form without the flag.
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy) CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            foreach (Component c in go._components)
            {
                if (!c._destroyed && c is T t) list.Add(t);
            }
            foreach (Transform child in go._transform._children)
            {
                GameObject g = child._gameObject;
                if (g._destroyed || (!includeInactive && !g._activeSelf)) continue;
                CollectInChildren(g, includeInactive, list);
            }
        }
    }
}
