// Stand-in for UnityEngine.GUI: the current immediate-mode skin.
namespace UnityEngine
{
    public static class GUI
    {
        private static GUISkin Skin;

        public static GUISkin skin
        {
            get => Skin ?? (Skin = new GUISkin());
            set => Skin = value;
        }
    }
}
