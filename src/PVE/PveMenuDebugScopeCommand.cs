using BravoNor.Utilities;

namespace BravoNor.PVE
{
	/// <summary>
	/// Adds the PvE entries to the debug menu.
	/// </summary>
	public class PveMenuDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public PveMenuDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
