// Stand-in for Unity's UnityEngine.Texture (engine asset): an image's size and sampling mode, nothing drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        private int m_Width;
        private int m_Height;
        private TextureWrapMode m_WrapMode;

        public virtual int width
        {
            get => m_Width;
            set => m_Width = value;
        }

        public virtual int height
        {
            get => m_Height;
            set => m_Height = value;
        }

        public TextureWrapMode wrapMode
        {
            get => m_WrapMode;
            set => m_WrapMode = value;
        }
    }
}
