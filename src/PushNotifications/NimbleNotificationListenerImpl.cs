/*
 * Hands registration and unregistration straight to NimbleBridge_NotificationCenter by event name.
 * Handlers receive each event's data as a string-keyed dictionary.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;

namespace BravoNor.PushNotifications
{
    /// <summary>
    /// Registers the listeners with the Nimble notification center.
    /// </summary>
    public class NimbleNotificationListenerImpl : NimbleNotificationListener
    {
        /// <summary>
        /// Holds no state; the notification center keeps every listener.
        /// </summary>
        public void RegisterListener(string eventName, Action<Dictionary<string, object>> onEventAction)
        {
            NimbleBridge_NotificationCenter.RegisterListener(eventName, onEventAction);
        }

        public void UnregisterListener(string eventName, Action<Dictionary<string, object>> onEventAction)
        {
            NimbleBridge_NotificationCenter.UnregisterListener(eventName, onEventAction);
        }
    }
}
