// Stand-in for UnityEngine.UI.ScrollRect: holds its content and viewport; the vertical normalized position moves the content (top-anchored) within the viewport.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private float m_ScrollSensitivity = 1f;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public float scrollSensitivity
        {
            get { return m_ScrollSensitivity; }
            set { m_ScrollSensitivity = value; }
        }

        public Vector2 velocity { get; set; }

        /// <summary>
        /// Uses only the content's anchored y and height against the view's height, which agrees
        /// with Unity's bounds-based value only when the content's anchors and pivot sit at the
        /// view's top.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get
            {
                if (m_Content == null)
                {
                    return 0f;
                }
                float range = VerticalRange();
                float offset = m_Content.anchoredPosition.y;
                if (range <= 0f)
                {
                    return offset < range ? 1f : 0f;
                }
                return 1f - offset / range;
            }
            set
            {
                if (m_Content != null)
                {
                    var position = m_Content.anchoredPosition;
                    m_Content.anchoredPosition = new Vector2(position.x, (1f - value) * VerticalRange());
                }
            }
        }

        private float VerticalRange()
        {
            var view = m_Viewport != null ? m_Viewport : transform as RectTransform;
            return m_Content.rect.height - (view == null ? 0f : view.rect.height);
        }
    }
}
