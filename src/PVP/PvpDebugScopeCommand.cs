/*
 * Fills the PvP debug menu scope. It hands the command's injectionBinder to the entry builder
 * before asking for entries, since the builder resolves instances through it.
 */
using BravoNor.Utilities;

namespace BravoNor.PVP {

    public class PvpDebugScopeCommand : AddDebugMenuScopeCommand {

        [Inject]
        public PvpDebugEntrySetBuilder RelevantSet { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet) {
            RelevantSet.InjectionBinder = injectionBinder;
            RelevantSet.AddEntries(entrySet);
        }
    }
}
