// Stand-in for UnityEngine.GUISkin: the set of named immediate-mode GUI styles.
namespace UnityEngine
{
    public sealed class GUISkin : Object
    {
        public GUIStyle label { get; set; } = new GUIStyle(null) { name = "label" };
        public GUIStyle button { get; set; } = new GUIStyle(null) { name = "button" };
        public GUIStyle box { get; set; } = new GUIStyle(null) { name = "box" };
        public GUIStyle verticalScrollbar { get; set; } = new GUIStyle(null) { name = "verticalScrollbar" };
        public GUIStyle verticalScrollbarThumb { get; set; } = new GUIStyle(null) { name = "verticalScrollbarThumb" };

        /// <summary>
        /// Searches only these five styles, while Unity's skin holds many more built-in and custom
        /// styles, so other names give null here.
        /// </summary>
        public GUIStyle FindStyle(string styleName)
        {
            foreach (GUIStyle style in new[] { label, button, box, verticalScrollbar, verticalScrollbarThumb })
            {
                if (style != null && string.Equals(style.name, styleName, System.StringComparison.OrdinalIgnoreCase))
                {
                    return style;
                }
            }
            return null;
        }
    }
}
