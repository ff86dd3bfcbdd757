/*
 * Holds the root object and the font debug text boxes use.
 */
using TMPro;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class DebugCanvasRoot : MonoBehaviour
    {
        public GameObject RootGameObject;
        public TextMeshProFont DebugFont;
    }
}
