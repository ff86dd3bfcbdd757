/*
 * Adds and removes callbacks per event name; each callback receives a dictionary of object values
 * keyed by string.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Common {
	public interface NimbleNotificationListener
	{
		void RegisterListener(string eventName, Action<Dictionary<string, object>> onEventAction);

		void UnregisterListener(string eventName, Action<Dictionary<string, object>> onEventAction);
	}
}
