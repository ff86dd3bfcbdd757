/*
 * Debug menu scope command that fills its entry set by delegating to the injected asset bundle
 * entry builder.
 */
using BravoNor.ContentDelivery;
using BravoNor.Utilities;
using BravoNor.Common;

namespace BravoNor.Application
{
    public class AssetBundleDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject]
        public AssetBundleDebugEntrySetBuilder RelevantSet { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            RelevantSet.AddEntries(entrySet);
        }
    }
}
