using BravoNor.Utilities;

namespace BravoNor.Cheats.Automation
{
	/// <summary>
	/// Adds the Performance and Game entries to the debug menu.
	/// </summary>
	public class PerformanceDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public PerformanceDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
