// Stand-in for UnityEngine.FontStyle: plain, bold and italic text styles.
namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }
}
