/*
 * A debug menu scope command whose entries come entirely from the injected
 * FacebookDebugEntrySetBuilder.
 */
namespace BravoNor.Utilities
{
public class FacebookDebugScopeCommand: AddDebugMenuScopeCommand
	{
		[Inject]
		public FacebookDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
