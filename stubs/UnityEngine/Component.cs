// Stand-in for Unity's UnityEngine.Component and UnityEngine.Behaviour (engine): attachment to a GameObject, enabled flag.
namespace UnityEngine
{
    public class Component : Object
    {
        // The GameObject a component is being created for (read by the base constructor).
        internal static GameObject s_constructingFor;

        internal GameObject _gameObject;

        public Component()
        {
            _gameObject = s_constructingFor;
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return (object)_gameObject == null ? null : _gameObject._transform; }
        }

        internal override string GetObjectName()
        {
            return (object)_gameObject != null ? _gameObject.name : base.GetObjectName();
        }

        internal override void SetObjectName(string value)
        {
            if ((object)_gameObject != null) _gameObject.name = value;
            else base.SetObjectName(value);
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        /// <summary>
        /// This stub has only the form with includeInactive. Unity's Component also offers
        /// GetComponentsInChildren&lt;T&gt;() without the flag.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        // Lifecycle state kept by the engine.
        internal bool _awoken;
        internal bool _enabledState;
        internal bool _started;
        internal bool _startQueued;
        internal bool _listed;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Lifecycle.RefreshBehaviour(this);
            }
        }
    }
}
