using BravoNor.Utilities;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Adds the user entries to the debug menu.
	/// </summary>
	public class UserDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public UserDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
