// Stand-in for Unity's UnityEngine.Camera (engine): an orthographic camera looking down +z, used for screen <-> world mapping; no rendering.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField]
        private bool m_Orthographic = true;
        [SerializeField]
        private float m_OrthographicSize = 5f;

        // First enabled camera on an active scene object, in creation order.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Lifecycle.AllGameObjects)
                {
                    if (go._destroyed || go._isAsset || !go.activeInHierarchy) continue;
                    foreach (Component c in go._components)
                    {
                        if (c is Camera cam && !cam._destroyed && cam.enabled) return cam;
                    }
                }
                return null;
            }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public float aspect
        {
            get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
        }

        // Screen pixels (z = distance in front of the camera) to a world point.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float halfH = m_OrthographicSize;
            float halfW = halfH * aspect;
            float w = Screen.width == 0 ? 1f : Screen.width;
            float h = Screen.height == 0 ? 1f : Screen.height;
            return new Vector3(c.x + (position.x / w - 0.5f) * 2f * halfW,
                               c.y + (position.y / h - 0.5f) * 2f * halfH,
                               c.z + position.z);
        }

        // A world point to screen pixels (z = distance in front of the camera).
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float halfH = m_OrthographicSize;
            float halfW = halfH * aspect;
            float w = Screen.width;
            float h = Screen.height;
            float sx = halfW == 0f ? 0f : ((position.x - c.x) / (2f * halfW) + 0.5f) * w;
            float sy = halfH == 0f ? 0f : ((position.y - c.y) / (2f * halfH) + 0.5f) * h;
            return new Vector3(sx, sy, position.z - c.z);
        }
    }
}
