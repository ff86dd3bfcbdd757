/*
 * Records star rewards through one parameterless void Record call.
 */
namespace BravoNor.CopernicusEvents
{
	public interface IPvpStarRewardsRecorder
	{
		void Record();
	}
}
