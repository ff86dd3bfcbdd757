using strange.extensions.context.api;
using UnityEngine;

/// <summary>
/// This is used in conjunction with the EditorAssetBundleExcluder class. Basically, if you set
/// a new GameObject to Exclude from the project, everything under it when any scenes
/// are read will not be loaded.
/// </summary>
namespace BravoNor.Common {
    public class ExcludeFromProject : MonoBehaviour {
        public bool DestroyOnLoad = true;

        public ExcludeFromProject() { }

        /// <summary>
        /// Destroys the object immediately when it wakes, so nothing under it survives loading
        /// while the flag is set.
        /// </summary>
        public void Awake() {
            if (DestroyOnLoad) {
                DestroyImmediate (this.gameObject);
            }
        }
    }
}
