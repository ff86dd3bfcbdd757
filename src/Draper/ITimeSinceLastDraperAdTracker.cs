/*
 * Exposes the whole minutes since the last ad was shown as a read-only int.
 */
namespace BravoNor.Draper
{
	public interface ITimeSinceLastDraperAdTracker
	{
		int MinutesSinceLastAdShown { get; }
	}
}
