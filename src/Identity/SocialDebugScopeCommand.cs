/*
 * Fills a debug menu scope by passing the entry set to the injected social entry builder.
 */
using BravoNor.Utilities;

namespace BravoNor.Identity
{
	public class SocialDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public SocialDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
