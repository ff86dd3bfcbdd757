/*
 * Carries a toast message and image name into the feature unlock toast prefab: once a listed
 * prefab is instantiated, its view gets the text and a sprite loaded from Images/FeatureUnlocked.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Quests
{
    public class FeatureUnlockToastLoadableScreen : PrefabListLoadableScreen
    {
        public string ToastMessage;
        public string ToastImageName;

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            var view = instantiatedObject.GetComponent<FeatureUnlockToastScreenView>();

            // Prefabs without this view component are left untouched.
            if (view != null)
            {
                view.MessageText.text = this.ToastMessage;
                view.ToastImage.sprite = this.Loader.LoadResource<Sprite>(string.Format("Images/FeatureUnlocked/{0}", this.ToastImageName));
            }
        }
    }
}
