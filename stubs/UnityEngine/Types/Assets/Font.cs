// Stand-in for UnityEngine.Font: a font asset placeholder; no glyphs.
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
