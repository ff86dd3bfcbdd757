using BravoNor.Utilities;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Adds the ad entries to the debug menu.
	/// </summary>
	public class DraperDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public DraperDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
