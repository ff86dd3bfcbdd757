/*
 * Contributes three Asset Bundle entries to a debug menu: a toggle that dispatches its on/off
 * state through DebugSignal, a cache wipe, and a dump of the bundle names used.
 */
using System.Collections.Generic;
using System.Linq;
using strange.extensions.context.api;
using BravoNor.ContentDelivery;
using BravoNor.Utilities;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.Application
{
    public class AssetBundleDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public AssetBundleDownloadDebugInfoSignal DebugSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public AssetBundleHeap AssetBundleHeap { private get; set; }

        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            entrySet.AddToggleEntry("Asset Bundle/Show Download Info", false, DebugSignal.Dispatch);
            entrySet.AddActionEntry("Asset Bundle/Clean Cache", CleanCache);
            entrySet.AddActionEntry("Asset Bundle/Write Bundles Used", WriteBundlesUsed);
        }

        private void CleanCache()
        {
            // The boolean result is only logged on the ASSET_TASK channel; a failed clean is
            // neither retried nor raised.
            bool success = UnityEngine.Caching.CleanCache();
            ChannelLogger.LogWarning("ASSET_TASK", $"Clean success: {success}");
        }

        private void WriteBundlesUsed()
        {
            HashSet<string> bundlesUsed = AssetBundleHeap.BundlesUsed;
            string joinedBundles = string.Join("\n", bundlesUsed.ToArray());
            // Names are written newline-separated to a file under persistentDataPath; WriteAllText
            // replaces any earlier list rather than appending.
            System.IO.File.WriteAllText(UnityEngine.Application.persistentDataPath + "/debug_bundles_list", joinedBundles);
        }
    }
}
