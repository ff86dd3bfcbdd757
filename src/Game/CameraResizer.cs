/*
 * Keeps an orthographic camera's size matched to a fixed source resolution; because of
 * ExecuteInEditMode, Awake also runs in the editor.
 */
using UnityEngine;

namespace BravoNor.Game
{
    [ExecuteInEditMode]
    public class CameraResizer : MonoBehaviour
    {
        private Camera Camera;

        public float ResourceSourceHeight = 1920f;
        public float ResourceSourceWidth = 1080f;
        public float SpritePixelsToUnits = 100f;

        [HideInInspector]
        public bool FixCameraSize = true;

        public void Awake()
        {
            Camera = GetComponent<Camera>();
            UpdateCameraOrthographicSize();
        }

        public float GetFixedSize()
        {
            // Orthographic size is half the visible height in world units: 1920 / 2 / 100 = 9.6
            // with the defaults.
            return ResourceSourceHeight / 2 / SpritePixelsToUnits;
        }

        public void UpdateCameraOrthographicSize()
        {
            // A missing Camera component or a cleared FixCameraSize flag makes this a no-op.
            if (FixCameraSize && Camera != null)
            {
                Camera.orthographicSize = GetFixedSize();
            }
        }
    }
}
