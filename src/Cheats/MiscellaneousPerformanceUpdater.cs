/*
 * Feeds the performance overlay two values. The number of loaded asset bundles is sampled in
 * UpdateData. The audio-copy duration is read straight from automation data in UpdateView. The
 * bundle count shows 0 until UpdateData has run once.
 */
using BravoNor.AutomationServer;
using BravoNor.Common;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Tracks various performance cheats data
	/// </summary>
	public class MiscellaneousPerformanceUpdater : PerformanceUpdater
	{
		private readonly CheatsPerformanceMetricsView View;
		private readonly AutomationServerData AutomationData;
		private readonly AssetBundleHeap AssetBundleHeap;

		private int NumLoadedBundles;

		public MiscellaneousPerformanceUpdater(
			CheatsPerformanceMetricsView view,
			AutomationServerData automationData,
			AssetBundleHeap assetBundleHeap)
		{
			View = view;
			AutomationData = automationData;
			AssetBundleHeap = assetBundleHeap;
		}

		public void UpdateData()
		{
			NumLoadedBundles = AssetBundleHeap.GetNumLoadedBundles();
		}

		public void UpdateView()
		{
			View.AudioCopyFromAssetBundlesText.text = AutomationData.CopyStreamingAudioFromAssetBundleDuration.ToString();
			View.UpdateText(View.NumLoadedBundles, NumLoadedBundles.ToString());
		}
	}
}
