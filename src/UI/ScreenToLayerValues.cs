/*
 * Pairs a screen GameObject with an integer layer.
 */
using UnityEngine;

namespace BravoNor.UI
{
    public struct ScreenToLayerValues
    {
        public GameObject Screen;
        public int Layer;
    }
}
