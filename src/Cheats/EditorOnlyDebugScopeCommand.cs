/*
 * A debug-menu scope command that fills the entry set it is given with the entries from the
 * injected EditorOnlyDebugEntrySetBuilder.
 */
using BravoNor.Utilities;

namespace BravoNor.Cheats
{
	public class EditorOnlyDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public EditorOnlyDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
