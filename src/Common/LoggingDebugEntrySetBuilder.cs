/*
 * Fills the debug menu's Logging section. Each log channel gets an info line with its current
 * threshold and one action per ChannelLoggerLevel to set that threshold. The section also has a
 * BestHTTP statistics view, a reset of saved levels, and bulk actions that set every channel to
 * one level. Each action changes thresholds through Mangler, passing true as the third argument,
 * then dispatches DebugEntryHasChangedSignal so the menu can rebuild and show the new values.
 * Entries are keyed by slash-separated paths, which place them in nested submenus.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using BestHTTP.Statistics;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Common
{
	public partial class LoggingDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject]
		public DebugEntryHasChangedSignal DebugEntryHasChangedSignal { private get; set; }

		[Inject]
		public NimbleLogLevelChanger NimbleLogLevelChanger { private get; set; }
		
		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[Inject]
		public LogLevelChanger Mangler { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			AddNimbleEntries(entrySet);
			foreach (var channelName in GetAllChannelNames())
			{
				AddChannelNameEntries(channelName, entrySet);
			}
			AddBestHttpDumpStatsEntry(entrySet);
			AddClearSavedNamesEntry(entrySet);
			AddSetAllLoggerLevelEntries(entrySet);
		}

		private void AddBestHttpDumpStatsEntry(DebugMenuEntrySet entrySet)
		{
			// The node builds the statistics text in GetDetails rather than now, so the snapshot
			// is taken when details are asked for.
			HttpStatsListDebugEntryNode node = new HttpStatsListDebugEntryNode
			{
				Name = "Dump Stats"
			};
			entrySet.AddEntry("Logging/BestHttp/Dump Stats", node);
		}

		private static string GenerateBestHttpStatsString()
		{
			// StatisticsQueryFlags.All asks BestHTTP for connection, cache and queue figures
			// together, which are then formatted one per line.
			var stats = HTTPManager.GetGeneralStatistics(StatisticsQueryFlags.All);
			return "HttpStats:"
			       + $"\n ActiveConnections:{stats.ActiveConnections}"
			       + $"\n CacheEntityCount:{stats.CacheEntityCount}"
			       + $"\n CacheSize:{stats.CacheSize}"
			       + $"\n Connections:{stats.Connections}"
			       + $"\n FreeConnections:{stats.FreeConnections}"
			       + $"\n RecycledConnections:{stats.RecycledConnections}"
			       + $"\n RequestsInQueue:{stats.RequestsInQueue}";
		}

		private IEnumerable<string> GetAllChannelNames()
		{
			var logChannelList = LogChannels.GetAllChannelNames();
			// The empty channel name is dropped so that no entry is made at the bare Logging root.
			logChannelList.Remove(string.Empty);
			return logChannelList;
		}

		private void AddChannelNameEntries(string channelName, DebugMenuEntrySet entrySet)
		{
			var logLevel = Mangler.GetThreshold(channelName);
			string entryRoot = "Logging/" + channelName;
			// The threshold is read once while building, so this line shows the level as of the
			// last build.
			entrySet.AddInfoEntry(entryRoot + "/ Current: " + logLevel);
			
			foreach (ChannelLoggerLevel channelLogLevel in Enum.GetValues(typeof(ChannelLoggerLevel)))
			{
				AddEntriesForLogLevel(channelName, entrySet, channelLogLevel, entryRoot);
			}
		}

		private void AddEntriesForLogLevel(string channelName,
			DebugMenuEntrySet entrySet,
			ChannelLoggerLevel channelLogLevel,
			string baseEntryName)
		{
			var loggerName = channelLogLevel.ToString();
			// Each level becomes an entry labelled by its numeric value and name. For example, a
			// level whose value is 3 shows as "3: " followed by its name.
			entrySet.AddActionEntry(baseEntryName + "/" + (int) channelLogLevel + ": " + loggerName, () =>
			{
				Mangler.SetThreshold(channelName, channelLogLevel, true);
				ChannelLogger.LogDebug(channelName, "Setting " + channelName + " log level to " + (int) channelLogLevel + " : " + channelLogLevel);
				DebugEntryHasChangedSignal.Dispatch();
			});
		}

		private void AddClearSavedNamesEntry(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry("Logging/ Clear Saved Log Levels", () =>
			{
				Mangler.ClearSavedLogLevels();
				DebugEntryHasChangedSignal.Dispatch();
			});
		}

		private void AddSetAllLoggerLevelEntries(DebugMenuEntrySet entrySet)
		{
			foreach (ChannelLoggerLevel channelLoggerLevel in Enum.GetValues(typeof(ChannelLoggerLevel)))
			{
				AddSetAllLoggerLevelsEntry(entrySet, channelLoggerLevel);
			}
			
		}

		private void AddSetAllLoggerLevelsEntry(DebugMenuEntrySet entrySet, ChannelLoggerLevel loggerLevel)
		{
			entrySet.AddActionEntry("Logging/ Set All Channel Levels To/" + loggerLevel, () =>
			{
				// Channel names are fetched again when the action runs, so channels added after
				// the menu was built are also set.
				foreach (var logChannel in GetAllChannelNames())
				{
					Mangler.SetThreshold(logChannel, loggerLevel, true);
				}
				DebugEntryHasChangedSignal.Dispatch();
			});
		}

		private class HttpStatsListDebugEntryNode : DetailListDebugEntryNode
		{
			public override IList<string> GetDetails()
			{
				var details = new List<string>();
				details.Add(GenerateBestHttpStatsString());
				return details;
			}
		}
	}
}
