/*
 * Supplies the logging debug entries when a debug menu scope is built, delegating to
 * LoggingDebugEntrySetBuilder.
 */
using BravoNor.Utilities;

namespace BravoNor.Common
{
	public class LoggingDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject] 
		public LoggingDebugEntrySetBuilder RelevantSet { private get; set; }
		
		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSet.AddEntries(entrySet);
		}
	}
}
