// Stand-in for Unity's UnityEngine.UI.Graphic, Image and Text: their state only, nothing is drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : EventSystems.UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;
        [SerializeField] private bool m_FillClockwise = true;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>Shown fraction for filled images, kept in 0..1.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public bool fillClockwise
        {
            get { return m_FillClockwise; }
            set { m_FillClockwise = value; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = string.Empty;

        /// <summary>Never null: setting null stores an empty string.</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
