// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: base of the UI components, with overridable messages.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }

        /// <summary>True when the component is enabled and its object is active in the hierarchy.</summary>
        public virtual bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }
}
