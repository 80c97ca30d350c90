// Stand-in for Unity's UnityEngine.Sprite (engine asset): a named region of a texture, nothing drawn.
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;

        private Sprite() { }

        public Texture2D texture => m_Texture;
        public Rect rect => m_Rect;
        public Vector2 pivot => m_Pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.m_Texture = texture;
            sprite.m_Rect = rect;
            sprite.m_Pivot = pivot;
            return sprite;
        }
    }
}
