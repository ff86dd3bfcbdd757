// Stand-in for UnityEngine.GUIStyle: immediate-mode GUI style values, held only (nothing is drawn).
namespace UnityEngine
{
    public class GUIStyle
    {
        /// <summary>
        /// Copies only these five values, whereas Unity's copy constructor copies every style
        /// setting.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            if (other != null)
            {
                name = other.name;
                wordWrap = other.wordWrap;
                fontStyle = other.fontStyle;
                fontSize = other.fontSize;
                fixedWidth = other.fixedWidth;
            }
        }

        public string name { get; set; } = string.Empty;
        public bool wordWrap { get; set; }
        public FontStyle fontStyle { get; set; }
        public int fontSize { get; set; }
        public float fixedWidth { get; set; }

        public static implicit operator GUIStyle(string str) => GUI.skin.FindStyle(str) ?? new GUIStyle(null) { name = str };
    }
}
