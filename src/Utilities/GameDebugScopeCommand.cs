namespace BravoNor.Utilities
{
    /// <summary>Adds the running match's entries to the debug menu.</summary>
    public class GameDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject]
        public GameDebugEntrySetBuilder RelevantSet { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            RelevantSet.AddEntries(entrySet);
        }
    }
}
