using UnityEngine;

namespace BravoNor.UI
{
    /// <summary>
    /// Gives the canvas on this object the main camera, and tells which sorting layer the canvas
    /// draws in, so renderers placed on it can be put in the same layer.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class CanvasCameraSetter : MonoBehaviour
    {
        private void Awake()
        {
            GetComponent<Canvas>().worldCamera = Camera.main;
        }

        public int GetLayerId()
        {
            return GetComponent<Canvas>().sortingLayerID;
        }
    }
}
