/*
 * Adds the last web request URL from an injected tracker to error log data as a key/value pair, or
 * returns null and logs a debug message when no URL is recorded.
 */
using BravoNor.Engine;
using System.Collections.Generic;

namespace BravoNor.Application
{
	public class WwwRequestErrorLogDataProvider : ICustomErrorLogDataProvider
	{
		[Inject]
		public ILastWwwRequestTracker LastWwwRequestTracker
		{
			private get;
			set;
		}

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		public KeyValuePair<string, string>? GetCustomErrorLogData()
		{
			// Both null and empty URLs take the null path, so an empty value is never logged.
			if (!string.IsNullOrEmpty(this.LastWwwRequestTracker.LastWwwRequestUrl))
			{
				return new KeyValuePair<string, string>("LastWWWRequest", this.LastWwwRequestTracker.LastWwwRequestUrl);
			}
			ChannelLogger.LogDebug("COMMANDS", "LastWwwRequestTracker.LastWwwRequestUrl is null or empty.");
			return null;
		}
	}
}
