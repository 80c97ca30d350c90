// Stand-in for Unity's UnityEngine.Object (engine): names, destroyed-equals-null, Instantiate, Destroy, DontDestroyOnLoad.
using System;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool _destroyed;

        public Object()
        {
            Lifecycle.RegisterObject(this);
        }

        public string name
        {
            get { return GetObjectName(); }
            set { SetObjectName(value); }
        }

        internal virtual string GetObjectName() { return _name; }
        internal virtual void SetObjectName(string value) { _name = value; }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other == null) return _destroyed;
            Object o = other as Object;
            if ((object)o == null) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return (name ?? "") + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if ((object)original == null || original._destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            return (T)Cloner.Clone(original);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj._destroyed) return;
            Lifecycle.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component c) go = c.gameObject;
            if ((object)go == null || go._destroyed) return;
            Transform t = go.transform;
            while ((object)t._parent != null) t = t._parent;
            t.gameObject._dontDestroyOnLoad = true;
        }
    }
}
