/*
 * Debug menu scope command whose entries all come from the injected MetagameDebugEntrySetBuilder;
 * BuildEntries only forwards the entry set to it.
 */
namespace BravoNor.Utilities
{
    /// <summary>Adds debug menu commands for Metagame Systems</summary>
    public class MetagameDebugScopeCommand : AddDebugMenuScopeCommand 
    {
        [Inject]
        public MetagameDebugEntrySetBuilder RelevantSet
        {
            private get;
            set;
        }

        public MetagameDebugScopeCommand ()
        {
        }

        protected override void BuildEntries (DebugMenuEntrySet entrySet)
        {
            RelevantSet.AddEntries(entrySet);
        }
    }
}
