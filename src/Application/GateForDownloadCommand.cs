/*
 * Holds the command sequence behind a download screen while an asset bundle request is active.
 * With no active request it returns at once. Otherwise it retains itself and configures the
 * injected screen's name, fade and prefab path. It then replaces every shown screen with that
 * screen and releases when the downloader reports completion.
 */
using BravoNor.Common;
using BravoNor.Common.AssetBundles;
using BravoNor.Engine;

namespace BravoNor.Application
{
    public class GateForDownloadCommand : TimedCommand
    {
        public GateForDownloadCommand() {
        }

        [Inject]
        public AssetBundleDownloader AssetBundleDownloader { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public PrefabListLoadableScreen Screen { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

        protected override void OnExecute() {
            if (!AssetBundleDownloader.RequestActive()) {
				Logger.LogVerbose("DOWNLOADS", "No download request active, skipping the download screen.");
                return;
            }
                
            Retain();

			Screen.Name = "ReusableDownloadScreen";
			Screen.ScreenConfig = new ScreenConfig
				{
					UseFade = true
				};
			Screen.PrefabPaths.Add("Bootstrap/ReusableDownloadScreen");
			ScreenLoader.PopAllAndShow (Screen);

            AssetBundleDownloader.AddDownloadCompleteCallback(DismissScreen);
        }

        /// <summary>
        /// Only releases the command; the screen itself is not dismissed here.
        /// </summary>
        void DismissScreen() {
            Release();
        }
    }
}
