// Stand-in for Unity's UnityEngine.Rigidbody2D (engine physics component): its settings only, no simulation.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        [SerializeField] private bool m_IsKinematic;

        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
    }
}
