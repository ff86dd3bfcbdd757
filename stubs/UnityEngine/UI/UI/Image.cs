// Stand-in for UnityEngine.UI.Image: holds its sprite, override sprite and type; draws nothing.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Type m_Type = Type.Simple;

        private Sprite m_OverrideSprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                if (m_Sprite == value)
                {
                    return;
                }
                m_Sprite = value;
                SetAllDirty();
            }
        }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set
            {
                if (m_OverrideSprite == value)
                {
                    return;
                }
                m_OverrideSprite = value;
                SetAllDirty();
            }
        }

        /// <summary>
        /// Stores only; Unity's Image also dirties its vertices when the type changes.
        /// </summary>
        public Type type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public override Texture mainTexture
        {
            get
            {
                var active = overrideSprite;
                return active != null && active.texture != null ? (Texture)active.texture : base.mainTexture;
            }
        }
    }
}
