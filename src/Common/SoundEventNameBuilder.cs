/*
 * Exposes a built sound event name as a read-only string property.
 */
namespace BravoNor.Common {
	public interface SoundEventNameBuilder
	{
		string EventName { get; }
	}
}
