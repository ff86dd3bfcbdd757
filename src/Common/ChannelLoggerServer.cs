/*
 * Fans each log call out to every registered ChannelListener. Either the finished message or the
 * creator delegate is passed on unchanged, so each listener decides when to build the text.
 * Listeners are kept in a HashSet, so a listener added twice is stored once and a null listener is
 * ignored. GetListeners returns the live set itself.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Common
{
    public class ChannelLoggerServer : ChannelLogger
    {
        private readonly HashSet<ChannelListener> Listeners = new HashSet<ChannelListener>();

        protected override void Log(string channelName, ChannelLoggerLevel level, string message)
        {
            // The set must not be changed from inside a Notify, because modifying a HashSet
            // invalidates this enumerator.
            var it = Listeners.GetEnumerator();
            while (it.MoveNext())
            {
                it.Current.Notify(channelName, level, message);
            }
        }

        protected override void Log(string channelName, ChannelLoggerLevel level, ChannelLogger.MessageCreator messageCreator)
        {
            var it = Listeners.GetEnumerator();
            while (it.MoveNext())
            {
                it.Current.Notify(channelName, level, messageCreator);
            }
        }

        public void AddListener(ChannelListener channelListener)
        {
            if (channelListener == null)
            {
                return;
            }
            this.Listeners.Add(channelListener);
        }

        public void RemoveListener(ChannelListener channelListener)
        {
            this.Listeners.Remove(channelListener);
        }

        public HashSet<ChannelListener> GetListeners()
        {
            return this.Listeners;
        }
    }
}
