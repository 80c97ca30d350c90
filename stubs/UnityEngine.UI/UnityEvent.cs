// Stand-in for Unity's UnityEngine.Events (UnityAction, UnityEvent): runtime listeners only, not copied by clones.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Listener list shared by the UnityEvent kinds. Listeners added from code are runtime
    /// state: the field is not serialized, so Instantiate gives the copy an empty list.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> _listeners;

        private List<Delegate> Listeners => _listeners ?? (_listeners = new List<Delegate>());

        protected void Add(Delegate listener)
        {
            if (listener != null) Listeners.Add(listener);
        }

        protected void Remove(Delegate listener)
        {
            // Removes every registration equal to the given one (same method and target).
            if (listener != null) Listeners.RemoveAll(d => d.Equals(listener));
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        /// <summary>Snapshot taken before invoking, so listeners may add or remove listeners while
        /// the event runs without affecting the current call.</summary>
        protected Delegate[] Snapshot() => Listeners.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);

        public void Invoke()
        {
            foreach (Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }
}
