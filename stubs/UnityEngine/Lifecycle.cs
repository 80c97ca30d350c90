// Stand-in for the engine's object lifecycle (engine internals): message dispatch (Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy), activation and destruction.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        // Message methods of one script type (null when the type does not declare the message).
        private sealed class Messages
        {
            /// <summary>
            /// This stub dispatches only these seven messages. Unity also sends others, such as
            /// FixedUpdate, which this stub never calls.
            /// </summary>
            internal MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy;
        }

        private static readonly Dictionary<Type, Messages> s_messages = new Dictionary<Type, Messages>();
        private static readonly Messages s_none = new Messages();

        private static List<Object> s_allObjects = new List<Object>();
        private static int s_compactAt = 1024;
        private static List<GameObject> s_gameObjects = new List<GameObject>();
        private static List<Behaviour> s_updatables = new List<Behaviour>();
        private static List<Behaviour> s_startQueue = new List<Behaviour>();
        private static List<KeyValuePair<Object, double>> s_destroyQueue = new List<KeyValuePair<Object, double>>();
        private static List<GameObject> s_buildList;
        internal static int s_holdNew;

        internal static void Reset()
        {
            foreach (Object o in s_allObjects) o._destroyed = true;
            s_allObjects = new List<Object>();
            s_compactAt = 1024;
            s_gameObjects = new List<GameObject>();
            s_updatables = new List<Behaviour>();
            s_startQueue = new List<Behaviour>();
            s_destroyQueue = new List<KeyValuePair<Object, double>>();
            s_buildList = null;
            s_holdNew = 0;
        }

        internal static IEnumerable<GameObject> LiveSceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_gameObjects)
            {
                if (!go._destroyed && !go._isAsset) list.Add(go);
            }
            return list;
        }

        internal static List<GameObject> AllGameObjects
        {
            get { return s_gameObjects; }
        }

        // ---- registration ----

        internal static void RegisterObject(Object o)
        {
            s_allObjects.Add(o);
            if (s_allObjects.Count >= s_compactAt)
            {
                s_allObjects.RemoveAll(x => x._destroyed);
                s_compactAt = Math.Max(1024, s_allObjects.Count * 2);
            }
        }

        internal static void RegisterGameObject(GameObject go)
        {
            s_gameObjects.Add(go);
            if (s_buildList != null)
            {
                go._held = true;
                s_buildList.Add(go);
            }
            else if (s_holdNew > 0)
            {
                go._held = true;
            }
        }

        private static bool IsLive(GameObject go)
        {
            return (object)go != null && !go._destroyed && !go._destroying && !go._isAsset && !go._held;
        }

        // ---- messages ----

        private static Messages MessagesOf(Type type)
        {
            Messages m;
            if (s_messages.TryGetValue(type, out m)) return m;
            if (!typeof(MonoBehaviour).IsAssignableFrom(type))
            {
                m = s_none;
            }
            else
            {
                m = new Messages
                {
                    Awake = Find(type, "Awake"),
                    OnEnable = Find(type, "OnEnable"),
                    Start = Find(type, "Start"),
                    Update = Find(type, "Update"),
                    LateUpdate = Find(type, "LateUpdate"),
                    OnDisable = Find(type, "OnDisable"),
                    OnDestroy = Find(type, "OnDestroy"),
                };
            }
            s_messages[type] = m;
            return m;
        }

        // The most derived declaration of a parameterless instance method with that name.
        private static MethodInfo Find(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo mi = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                if (mi != null) return mi;
            }
            return null;
        }

        private static void Send(Behaviour b, MethodInfo mi)
        {
            if (mi == null) return;
            try
            {
                mi.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // ---- activation ----

        internal static void BehaviourAdded(Behaviour b)
        {
            UpdateBehaviour(b);
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            UpdateBehaviour(b);
        }

        // Brings one behaviour's Awake/OnEnable/OnDisable state in line with its object.
        private static void UpdateBehaviour(Behaviour b)
        {
            GameObject go = b._gameObject;
            if (b._destroyed || !IsLive(go)) return;
            if (!go.activeInHierarchy)
            {
                if (b._enabledState)
                {
                    b._enabledState = false;
                    Send(b, MessagesOf(b.GetType()).OnDisable);
                }
                if (b is MonoBehaviour mb) Coroutines.StopAll(mb);
                return;
            }
            Messages m = MessagesOf(b.GetType());
            if (!b._awoken)
            {
                b._awoken = true;
                if (!b._listed && (m.Update != null || m.LateUpdate != null))
                {
                    b._listed = true;
                    s_updatables.Add(b);
                }
                Send(b, m.Awake);
            }
            bool want = b.enabled && !b._destroyed && !go._destroyed && go.activeInHierarchy;
            if (want && !b._enabledState)
            {
                b._enabledState = true;
                if (!b._started && !b._startQueued)
                {
                    b._startQueued = true;
                    s_startQueue.Add(b);
                }
                Send(b, m.OnEnable);
            }
            else if (!want && b._enabledState)
            {
                b._enabledState = false;
                Send(b, m.OnDisable);
            }
        }

        // Updates the behaviours of one object (not its children).
        internal static void ActivateObject(GameObject go)
        {
            if (!IsLive(go)) return;
            foreach (Component c in go._components.ToArray())
            {
                if (c is Behaviour b && ReferenceEquals(b._gameObject, go)) UpdateBehaviour(b);
            }
        }

        // Updates an object and everything under it after its active state or parent changed.
        internal static void RefreshTree(GameObject go)
        {
            if (!IsLive(go)) return;
            ActivateObject(go);
            foreach (Transform child in go._transform._children.ToArray())
            {
                if (ReferenceEquals(child._parent, go._transform)) RefreshTree(child._gameObject);
            }
        }

        // An object moved under a new parent: it joins the parent's kind (asset template or scene object).
        internal static void MoveUnder(GameObject child, GameObject parent)
        {
            if (child._isAsset == parent._isAsset) return;
            SetAsset(child, parent._isAsset);
        }

        private static void SetAsset(GameObject go, bool asset)
        {
            go._isAsset = asset;
            foreach (Transform child in go._transform._children) SetAsset(child._gameObject, asset);
        }

        // Runs a scene builder with messages held, then wakes the scene's objects in creation order.
        internal static void RunBuilder(Action build)
        {
            List<GameObject> saved = s_buildList;
            List<GameObject> list = new List<GameObject>();
            s_buildList = list;
            try
            {
                if (build != null) build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                s_buildList = saved;
            }
            if (saved != null)
            {
                saved.AddRange(list);
                return;
            }
            foreach (GameObject go in list) go._held = false;
            foreach (GameObject go in list) ActivateObject(go);
        }

        // Wakes objects made while held (an Instantiate), unless a scene builder is still running.
        internal static void ReleaseHeld(List<GameObject> made, GameObject root)
        {
            if (s_buildList != null) return;
            foreach (GameObject go in made) go._held = false;
            RefreshTree(root);
        }

        // ---- frame steps ----

        internal static void RunStarts()
        {
            if (s_startQueue.Count == 0) return;
            List<Behaviour> queue = s_startQueue;
            s_startQueue = new List<Behaviour>();
            foreach (Behaviour b in queue)
            {
                b._startQueued = false;
                if (b._destroyed || b._started || !b._enabledState) continue;
                b._started = true;
                // Send discards the method's return value. So an IEnumerator Start runs only up to
                // its first yield and is never resumed as a coroutine, unlike in Unity.
                Send(b, MessagesOf(b.GetType()).Start);
            }
        }

        internal static void RunUpdates(bool late)
        {
            Behaviour[] snapshot = s_updatables.ToArray();
            foreach (Behaviour b in snapshot)
            {
                if (b._destroyed || !b._started || !b._enabledState) continue;
                Messages m = MessagesOf(b.GetType());
                Send(b, late ? m.LateUpdate : m.Update);
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object o, float delay)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, double>(o, Time.s_time + Math.Max(0f, delay)));
        }

        // Frame step 7: destroys what is due, then drops destroyed objects from the lists.
        internal static void RunDestroyQueue()
        {
            double now = Time.s_time + 1e-6;
            for (int pass = 0; pass < 16 && s_destroyQueue.Count > 0; pass++)
            {
                List<Object> due = null;
                List<KeyValuePair<Object, double>> keep = new List<KeyValuePair<Object, double>>();
                foreach (KeyValuePair<Object, double> e in s_destroyQueue)
                {
                    if (e.Key._destroyed) continue;
                    if (e.Value <= now) (due ?? (due = new List<Object>())).Add(e.Key);
                    else keep.Add(e);
                }
                s_destroyQueue = keep;
                if (due == null) break;
                foreach (Object o in due) DestroyNow(o);
            }
            Compact();
        }

        internal static void Compact()
        {
            s_gameObjects.RemoveAll(g => g._destroyed);
            s_updatables.RemoveAll(b => b._destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o._destroyed) return;
            if (o is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (o is Transform t)
            {
                if ((object)t._gameObject != null && ReferenceEquals(t._gameObject._transform, t))
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                t._destroyed = true;
            }
            else if (o is Component c)
            {
                DestroyComponent(c);
            }
            else
            {
                o._destroyed = true;
            }
        }

        private static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go._transform._children) Collect(child._gameObject, into);
        }

        private static void DestroyGameObject(GameObject root)
        {
            if (root._destroying) return;
            List<GameObject> tree = new List<GameObject>();
            Collect(root, tree);
            foreach (GameObject g in tree) g._destroying = true;

            foreach (GameObject g in tree)
            {
                foreach (Component c in g._components.ToArray())
                {
                    if (c is Behaviour b && b._enabledState && !b._destroyed)
                    {
                        b._enabledState = false;
                        Send(b, MessagesOf(b.GetType()).OnDisable);
                    }
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g._components.ToArray())
                {
                    if (c is Behaviour b && b._awoken && !b._destroyed)
                    {
                        b._awoken = false;
                        Send(b, MessagesOf(b.GetType()).OnDestroy);
                    }
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g._components)
                {
                    c._destroyed = true;
                    if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
                }
                g._destroyed = true;
            }
            Transform rt = root._transform;
            if ((object)rt._parent != null)
            {
                rt._parent._children.Remove(rt);
                rt._parent = null;
            }
        }

        private static void DestroyComponent(Component c)
        {
            GameObject go = c._gameObject;
            if (c is Behaviour b && !((object)go != null && go._destroying))
            {
                if (b._enabledState)
                {
                    b._enabledState = false;
                    Send(b, MessagesOf(b.GetType()).OnDisable);
                }
                if (b._awoken && !b._destroyed)
                {
                    b._awoken = false;
                    Send(b, MessagesOf(b.GetType()).OnDestroy);
                }
            }
            c._destroyed = true;
            if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
            if ((object)go != null) go._components.Remove(c);
        }

        // A Single scene load: every scene object not kept by DontDestroyOnLoad goes at once.
        internal static void DestroySceneObjects()
        {
            foreach (GameObject go in s_gameObjects.ToArray())
            {
                if (go._destroyed || go._isAsset || (object)go._transform._parent != null || go._dontDestroyOnLoad) continue;
                DestroyGameObject(go);
            }
            Compact();
        }
    }
}
