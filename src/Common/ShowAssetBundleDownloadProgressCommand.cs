using BravoNor.Application;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Common
{
    public class ShowAssetBundleDownloadProgressCommand : TimedCommand
    {
        [Inject]
        public ResourceLoader Loader { private get; set; }

        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }

        /// <summary>
        /// Stays retained across one frame so the next command does not start while the overlay is
        /// being torn down.
        /// </summary>
        protected override void OnExecute()
        {
            Retain();

            GameObject progressView = Loader.LoadResource<GameObject>("Bootstrap/AssetBundleDownloadProgress");
            GameObject progressInstance = Object.Instantiate(progressView);
            // worldPositionStays is true, so the instance keeps its world placement rather than
            // its local one.
            progressInstance.transform.SetParent(RootView.transform, true);

            // Need to release on next frame because HeroesGame is in the process of deallocating anchors for the loading overlay
            TweenFactory.GetInstance().DelayedCall(0, Release);
        }
    }
}
