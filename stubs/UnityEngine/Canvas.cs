// Stand-in for Unity's UnityEngine.Canvas (engine): holds the camera a screen-space canvas maps through; no rendering.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        [SerializeField]
        private Camera m_WorldCamera;

        public Camera worldCamera
        {
            get { return m_WorldCamera; }
            set { m_WorldCamera = value; }
        }
    }
}
