/*
 * Holds the table that picks a transition view type for each ordered pair of screen names.
 * MapTransitions builds a new list on every call, and ScreenTransitionFactory searches it front to
 * back for an exact match of both names. A pair not in the table yields no type, and the view
 * factory serves that with its synchronous fallback view. Direction matters: "Game" to
 * "LandingScreen" has a row, but "LandingScreen" to "Game" does not.
 */
using System.Collections.Generic;

namespace BravoNor.Common
{
	public class ScreenTransitionConfigFactory
	{
		public ScreenTransitionConfigFactory()
		{
		}

		/// <summary>
		/// Adding or editing a row changes a transition directly. A VERSUS_SCREEN row shows the
		/// versus view only once the view factory has loaded it for the current screen; until then
		/// the synchronous view is used.
		/// </summary>
		public static List<TransitionConfig> MapTransitions()
		{
			List<TransitionConfig> transitions = new List<TransitionConfig>();
			// "Background" is the name ScreenTransitionFactory substitutes for a null screen
			// request, so these rows cover changes with no current screen. For example, null to
			// "Game" uses the fade with loader.
			transitions.Add(MapTransition("Background", "Game", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("Background", "LandingScreen", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("Background", "HeroRewardChoiceScreen", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("PrologueNarrative", "Game", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));

			// Rows for leaving the network request spinner use the same types as the matching
			// Background rows: loader fade into Game, plain fade into LandingScreen.
			transitions.Add(MapTransition("NetworkRequestSpinner", "Game", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("NetworkRequestSpinner", "LandingScreen", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("LandingScreen", "PlantProgression", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("LandingScreen", "ZombieProgression", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("LandingScreen", "PvpFactionSelect", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("LandingScreen", "CollectionScreen", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("LandingScreen", "ZombieHqUnlockNarrative", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("PlantProgression", "LandingScreen", ScreenTransitionType.FADE_TO_BLACK));
			// PlantProgression and ZombieProgression both map to the versus view in the view
			// factory, so moving between them keeps the loaded versus view instead of destroying
			// it.
			transitions.Add(MapTransition("PlantProgression", "ZombieProgression", ScreenTransitionType.FADE_TO_BLACK));
			// Every VERSUS_SCREEN row starts from a screen that MapDefaultTransitions lists for
			// the versus view: PlantProgression, ZombieProgression, PvpModeSelect,
			// ProgressionNarrative and ChallengeHoldingTank. A versus row from any other screen
			// would also need such a mapping before it could show the versus view.
			transitions.Add(MapTransition("PlantProgression", "Game", ScreenTransitionType.VERSUS_SCREEN));
			transitions.Add(MapTransition("PlantProgression", "DeckEditor", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("ZombieProgression", "LandingScreen", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("ZombieProgression", "PlantProgression", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("ZombieProgression", "Game", ScreenTransitionType.VERSUS_SCREEN));
			transitions.Add(MapTransition("ZombieProgression", "DeckEditor", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("SelectHeroForNewDeck", "DeckEditor", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("PvpFactionSelect", "LandingScreen", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("PvpModeSelect", "LandingScreen", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("PvpModeSelect", "Game", ScreenTransitionType.VERSUS_SCREEN));
			transitions.Add(MapTransition("LandingScreen", "PvpModeSelect", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("DeckSelectorScreen", "DeckEditor", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("CollectionScreen", "LandingScreen", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("DeckEditor", "PvpModeSelect", ScreenTransitionType.FADE_TO_BLACK));
            transitions.Add(MapTransition("DeckEditor", "DeckSelectorScreen", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("DeckEditor", "Game", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			// A screen may transition to itself; this pair matches like any other because Matches
			// compares names only.
			transitions.Add(MapTransition("Game", "Game", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("Game", "PostGameHoldingTank", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("Game", "LandingScreen", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("Game", "PvpModeSelect", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("PostGameHoldingTank", "PvpModeSelect", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("PostGameHoldingTank", "PlantProgression", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("PostGameHoldingTank", "ZombieProgression", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("PostGameHoldingTank", "LandingScreen", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("PostGameHoldingTank", "Game", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("PostGameHoldingTank", "HeroRewardChoiceScreen", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("HeroRewardChoiceScreen", "HeroRewardSelectedNarrativeScreen", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("HeroRewardSelectedNarrativeScreen", "PlantProgression", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("HeroRewardSelectedNarrativeScreen", "ZombieProgression", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
            transitions.Add(MapTransition("HeroRewardSelectedNarrativeScreen", "LandingScreen", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("HeroRewardSelectedNarrativeScreen", "PvpModeSelect", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("ProgressionNarrative", "Game", ScreenTransitionType.VERSUS_SCREEN));
			transitions.Add(MapTransition("ProgressionNarrative", "PlantProgression", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("ProgressionNarrative", "ZombieProgression", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("LandingScreen", "PlantHqUnlockNarrative", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("PlantHqUnlockNarrative", "LandingScreen", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("SingleCardRewardScreen", "Game", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("CardRewardChoiceScreen", "Game", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("GameOverPackRewards", "PackOpeningScreen", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("PackOpeningScreen", "DeckEditor", ScreenTransitionType.FADE_TO_BLACK_WITH_LOADER));
			transitions.Add(MapTransition("PackOpeningScreen", "PostGameNextGameScreen", ScreenTransitionType.FADE_TO_BLACK));

			// Every row into ChallengeHoldingTank uses the plain fade, including rows from the two
			// store screens, which appear nowhere else in the table.
			transitions.Add(MapTransition("LandingScreen", "ChallengeHoldingTank", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("PlantProgression", "ChallengeHoldingTank", ScreenTransitionType.FADE_TO_BLACK));
            transitions.Add(MapTransition("ZombieProgression", "ChallengeHoldingTank", ScreenTransitionType.FADE_TO_BLACK));
            transitions.Add(MapTransition("PvpFactionSelect", "ChallengeHoldingTank", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("PvpModeSelect", "ChallengeHoldingTank", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("CollectionScreen", "ChallengeHoldingTank", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("DeckEditor", "ChallengeHoldingTank", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("Game", "ChallengeHoldingTank", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("PersistentStore", "ChallengeHoldingTank", ScreenTransitionType.FADE_TO_BLACK));
			transitions.Add(MapTransition("OutOfCurrencyStore", "ChallengeHoldingTank", ScreenTransitionType.FADE_TO_BLACK));
			// This versus row depends on the versus view having been loaded for
			// ChallengeHoldingTank; otherwise the synchronous fallback is used.
			transitions.Add(MapTransition("ChallengeHoldingTank", "Game", ScreenTransitionType.VERSUS_SCREEN));
			transitions.Add(MapTransition("ChallengeHoldingTank", "LandingScreen", ScreenTransitionType.FADE_TO_BLACK));


			return transitions;
		}

		/// <summary>
		/// In every row above, viewType is a ScreenTransitionType constant, and it is the key that
		/// GetView looks up in the view factory.
		/// </summary>
		private static TransitionConfig MapTransition(string current, string next, string viewType)
		{
			return new TransitionConfig(current, next, viewType);
		}
	}
}
