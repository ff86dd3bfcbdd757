/*
 * Adds one debug-menu action, "Persistence/Reset Player", which dispatches the injected
 * ResetPlayerSignal when it is chosen.
 */
using BravoNor.Utilities;

namespace BravoNor.Cheats
{
	public class EditorOnlyDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject]
		public ResetPlayerSignal ResetPlayerSignal { private get; set; }

		public void AddEntries(BravoNor.Utilities.DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry("Persistence/Reset Player", ResetPlayerSignal.Dispatch);
		}
	}
}
