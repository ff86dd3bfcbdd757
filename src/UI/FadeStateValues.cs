/*
 * Plain value that holds a fade flag, a layer, an alpha and a backdrop GameObject.
 */
using UnityEngine;

namespace BravoNor.UI
{
    public struct FadeStateValues
    {
        public bool IsFaded;
        public int Layer;
        public float FadeAlpha;
        public GameObject ToBackdrop;
    }
}
