/*
 * Debug menu scope command whose entries all come from the identity entry set builder.
 */
using BravoNor.Utilities;

namespace BravoNor.Identity
{
	public class IdentityDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject]
		public IdentityDebugEntrySetBuilder RelevantSet { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
