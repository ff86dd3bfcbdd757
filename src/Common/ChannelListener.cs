/*
 * Receives channel log notifications, either with a ready string message or with a MessageCreator
 * delegate in its place.
 */
using BravoNor.Engine;

namespace BravoNor.Common {
	public interface ChannelListener
	{
		void Notify(string channelName, ChannelLoggerLevel level, string message);

		void Notify(string channelName, ChannelLoggerLevel level, ChannelLogger.MessageCreator messageCreator);
	}
}
