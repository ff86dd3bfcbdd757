/*
 * Lists six coordinator events, from LoadRequested (0) through DisableRequested (5).
 */
namespace BravoNor.Draper
{
	public enum InterstitialCoordinatorEvent
	{
		LoadRequested,
		LoadSucceeded,
		LoadFailed,
		ShowRequested,
		ShowIfReadyRequested,
		DisableRequested
	}
}
