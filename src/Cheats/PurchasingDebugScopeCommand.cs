using BravoNor.Utilities;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Adds the purchasing entries to the debug menu.
	/// </summary>
	public class PurchasingDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public PurchasingDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
