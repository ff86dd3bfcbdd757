using BravoNor.Application;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Base of the commands that each add one scope of entries to the debug menu: the subclass
    /// fills the set and the entries are handed on through AddDebugEntriesSignal.
    /// </summary>
    public abstract class AddDebugMenuScopeCommand : HeroesCommand
    {
        [Inject]
        public AddDebugEntriesSignal AddDebugEntriesSignal { private get; set; }

        public override void Execute()
        {
            var entrySet = new DebugMenuEntrySet();
            BuildEntries(entrySet);
            AddDebugEntriesSignal.Dispatch(entrySet.Entries);
        }

        protected abstract void BuildEntries(DebugMenuEntrySet entrySet);
    }
}
