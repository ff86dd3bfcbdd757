// Stand-in for TMPro.TextMeshProFont: a font asset placeholder that text components reference.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProFont : ScriptableObject
    {
    }
}
