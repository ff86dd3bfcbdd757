/*
 * Debug menu scope command that delegates all of its entries to the injected
 * NarrativeDebugEntrySetBuilder by passing the entry set to AddEntries.
 */
namespace BravoNor.Utilities
{
    /// <summary>Adds debug menu commands for Narratives</summary>
    public class NarrativeDebugScopeCommand : AddDebugMenuScopeCommand 
    {
        [Inject]
        public NarrativeDebugEntrySetBuilder RelevantSet
        {
            private get;
            set;
        }

        public NarrativeDebugScopeCommand ()
        {
        }
        protected override void BuildEntries (DebugMenuEntrySet entrySet)
        {
            RelevantSet.AddEntries(entrySet);
        }
    }
}
