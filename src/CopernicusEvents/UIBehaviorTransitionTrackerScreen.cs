/*
 * Lists five tracked screens, from LandingScreen (0) through DeckBuilder (4).
 */
namespace BravoNor.CopernicusEvents {
	public enum UIBehaviorTransitionTrackerScreen
	{
		LandingScreen,
		Map,
		GameStart,
		RewardScreen,
		DeckBuilder
	}
}
