// Stand-in for UnityEngine.UI.MaskableGraphic: a Graphic that a parent Mask may clip.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
        [SerializeField] private bool m_Maskable = true;

        public bool maskable
        {
            get { return m_Maskable; }
        }
    }
}
