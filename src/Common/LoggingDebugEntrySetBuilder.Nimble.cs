using System;
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Common
{
	public partial class LoggingDebugEntrySetBuilder
	{
		/// <summary>
		/// The Nimble SDK's level is set the same way as a channel's, from a list of levels under
		/// the current one.
		/// </summary>
		private void AddNimbleEntries(DebugMenuEntrySet entrySet)
		{
			entrySet.AddInfoEntry("Logging/Nimble/ Current: " + NimbleLogLevelChanger.GetNimbleLogLevel());
			foreach (ChannelLoggerLevel level in Enum.GetValues(typeof(ChannelLoggerLevel)))
			{
				ChannelLoggerLevel newLevel = level;
				entrySet.AddActionEntry("Logging/Nimble/" + (int) level + ": " + level, () =>
				{
					NimbleLogLevelChanger.SetNimbleLogLevel(newLevel);
					DebugEntryHasChangedSignal.Dispatch();
				});
			}
		}
	}
}
