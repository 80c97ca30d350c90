// Stand-in for the engine's Instantiate copying (engine internals): clones a hierarchy and its serialized fields, remapping internal references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
        private static readonly object Skip = new object();
        private const int MaxDepth = 10;

        internal static Object Clone(Object original)
        {
            if (original is GameObject go)
            {
                return CloneTree(go, null);
            }
            if (original is Component c)
            {
                Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
                CloneTree(c._gameObject, map);
                return map[c];
            }
            // A plain asset (sprite, clip, ...): a new instance with the serialized fields copied.
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            if (map == null) map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> made = new List<GameObject>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root;
            Lifecycle.s_holdNew++;
            try
            {
                root = Copy(src, null, map, made, pairs);
                root.name = src.name + "(Clone)";
                foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map, 0);
            }
            finally
            {
                Lifecycle.s_holdNew--;
            }
            Lifecycle.ReleaseHeld(made, root);
            return root;
        }

        private static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map,
            List<GameObject> made, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name);
            made.Add(dst);
            dst._activeSelf = src._activeSelf;
            map[src] = dst;
            if (src._transform is RectTransform) dst.AddComponentRaw(typeof(RectTransform));
            Transform dt = dst._transform;
            map[src._transform] = dt;
            dt.CopyLocalState(src._transform);
            if ((object)parent != null)
            {
                dt._parent = parent;
                parent._children.Add(dt);
            }
            foreach (Component c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                Component nc = dst.AddComponentRaw(c.GetType());
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in src._transform._children)
            {
                if (child._gameObject._destroyed) continue;
                Copy(child._gameObject, dt, map, made, pairs);
            }
            return dst;
        }

        // Public fields and [SerializeField] fields of the type and its bases, as the engine would save them.
        private static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (s_fields.TryGetValue(type, out result)) return result;
            List<FieldInfo> list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!IsSerializableType(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            result = list.ToArray();
            s_fields[type] = result;
            return result;
        }

        private static bool IsSerializableType(Type t)
        {
            if (t == typeof(object) || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElementType(t.GetGenericArguments()[0]);
            if (t.IsGenericType) return false;
            if (t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System."))) return false;
            if (t.IsValueType) return IsMarkedSerializable(t) || t.Namespace == "UnityEngine";
            if (t.IsAbstract || t.IsInterface) return false;
            return IsMarkedSerializable(t);
        }

        private static bool IsMarkedSerializable(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static bool IsElementType(Type t)
        {
            if (t.IsArray) return false;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return false;
            return IsSerializableType(t);
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                object v = CopyValue(f.GetValue(src), f.FieldType, map, depth);
                if (!ReferenceEquals(v, Skip)) f.SetValue(dst, v);
            }
        }

        private static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
        {
            if (typeof(Object).IsAssignableFrom(declared))
            {
                Object o = v as Object;
                if ((object)o == null) return null;
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (declared == typeof(string)) return v ?? "";
            if (declared.IsPrimitive || declared.IsEnum || declared == typeof(decimal)) return v;
            if (depth >= MaxDepth) return Skip;
            if (declared.IsArray)
            {
                Type et = declared.GetElementType();
                Array a = v as Array;
                int n = a == null ? 0 : a.Length;
                Array r = Array.CreateInstance(et, n);
                for (int i = 0; i < n; i++)
                {
                    object e = CopyValue(a.GetValue(i), et, map, depth + 1);
                    if (!ReferenceEquals(e, Skip)) r.SetValue(e, i);
                }
                return r;
            }
            if (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = declared.GetGenericArguments()[0];
                IList l = (IList)Activator.CreateInstance(declared);
                if (v is IList src)
                {
                    foreach (object item in src)
                    {
                        object e = CopyValue(item, et, map, depth + 1);
                        l.Add(ReferenceEquals(e, Skip) ? null : e);
                    }
                }
                return l;
            }
            if (declared.IsValueType)
            {
                // v is already a boxed copy: remap its serialized fields in place.
                if (!IsMarkedSerializable(declared) || declared.Namespace == "UnityEngine") return v;
                CopyFields(v, v, map, depth + 1);
                return v;
            }
            // A [Serializable] plain class: a fresh instance with its serialized fields copied.
            Type rt = v != null ? v.GetType() : declared;
            object copy;
            try
            {
                // This creates an instance of the value's runtime type, unlike Unity, which
                // serializes such a field by its declared type and so drops a derived class's
                // extra fields.
                copy = Activator.CreateInstance(rt, true);
            }
            catch (MissingMethodException)
            {
                return Skip;
            }
            if (v != null) CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
