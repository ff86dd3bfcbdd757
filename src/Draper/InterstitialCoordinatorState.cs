/*
 * Lists four coordinator states; Idle is 0 and is therefore the default.
 */
namespace BravoNor.Draper
{
	public enum InterstitialCoordinatorState
	{
		Idle,
		LoadingToWait,
		LoadingToShow,
		LoadedAndWaiting
	}
}
