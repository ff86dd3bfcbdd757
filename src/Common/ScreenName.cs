/*
 * Gathers screen name strings as compile-time constants, so code refers to a screen by symbol
 * rather than by literal. Because each value is const, it is copied into referencing assemblies at
 * compile time, and changing one means rebuilding them. Every value here is distinct.
 */
namespace BravoNor.Common {
	public static class ScreenName {
		public const string NETWORK_REQUEST_SPINNER = "NetworkRequestSpinner";

		public const string PROLOGUE_NARRATIVE = "PrologueNarrative";

		public const string BACKGROUND = "Background";

		public const string LANDING_SCREEN = "LandingScreen";

		public const string PLANT_PROGRESSION = "PlantProgression";

		public const string ZOMBIE_PROGRESSION = "ZombieProgression";

		public const string GAME = "Game";

		public const string SPLASH = "Splash";

		/// <summary>
		/// The value is PostGameNextGameScreen, not PostGameScreen, so any lookup by string must
		/// use the value rather than the constant's name.
		/// </summary>
		public const string POST_GAME_SCREEN = "PostGameNextGameScreen";

		public const string PVP_FACTION_SELECT = "PvpFactionSelect";

		public const string PVP_MODE_SELECT = "PvpModeSelect";

		public const string PERSISTENT_STORE = "PersistentStore";

		public const string OUT_OF_CURRENCY_STORE = "OutOfCurrencyStore";

		public const string PURCHASE_OVERLAY = "PurchaseOverlay";

		public const string HERO_REWARD_CHOICE = "HeroRewardChoiceScreen";

		public const string HERO_REWARD_SELECTED_NARRATIVE = "HeroRewardSelectedNarrativeScreen";

		public const string PLANT_HQ_UNLOCK_NARRATIVE = "PlantHqUnlockNarrative";

		/// <summary>
		/// PVE is uppercase in the value, and ordinal string comparison is case-sensitive, so
		/// PveYouWon would not match.
		/// </summary>
		public const string PVE_YOU_WON = "PVEYouWon";

		public const string PVE_YOU_LOST = "PVEYouLost";

		public const string GENERIC_MSG_BOX = "GenericMessageBox";

		/// <summary>
		/// This value abbreviates to MsgBox while GENERIC_MSG_BOX spells out MessageBox, so the two
		/// strings differ by more than the word Error.
		/// </summary>
		public const string GENERIC_ERROR_MSG_BOX = "GenericErrorMsgBox";

		public const string LANDING_SCREEN_STORE_TUTORIAL = "LandingScreenStoreTutorial";

		public const string CARD_INSPECTION_OVERLAY = "CardInspectionOverlay";

		public const string SINGLE_CARD_REWARD_SCREEN = "SingleCardRewardScreen";

		public const string CARD_REWARD_CHOICE = "CardRewardChoiceScreen";

		public const string GAME_OVER_REWARDS = "GameOverRewards";

		public const string STAR_REWARDS = "StarRewards";

		public const string EARNED_ALL_SILVER_NOTICE = "EarnedAllSilver";

		public const string SETTINGS_SCREEN = "SettingsScreen";

		public const string CARD_COLOR_DESCRIPTION_SCREEN = "CardColorDescriptionScreen";

		public const string PROGRESSION_NARRATIVE = "ProgressionNarrative";

		public const string DECK_EDITOR = "DeckEditor";

		public const string COLLECTION_SCREEN = "CollectionScreen";

		public const string SELECT_HERO_FOR_NEW_DECK = "SelectHeroForNewDeck";

		public const string SUPERPOWER_STACK = "SuperpowerStack";

		public const string DECK_SELECTOR_SCREEN = "DeckSelectorScreen";

		/// <summary>
		/// The value ends in Screen, not Prefab as the constant name does.
		/// </summary>
		public const string FEATURE_UNLOCK_TOAST_PREFAB = "FeatureUnlockToastScreen";

		public const string GAME_OVER_PACK_REWARDS = "GameOverPackRewards";

		public const string PACK_OPENING_SCREEN = "PackOpeningScreen";

		/// <summary>
		/// The value is DeleteConfirmScreen, with no Deck in it.
		/// </summary>
		public const string DELETE_DECK_CONFIRM_SCREEN = "DeleteConfirmScreen";

		/// <summary>
		/// The value adds Unlock, giving ZombieHqUnlockNarrative, in line with
		/// PLANT_HQ_UNLOCK_NARRATIVE.
		/// </summary>
		public const string ZOMBIE_HQ_NARRATIVE = "ZombieHqUnlockNarrative";

		public const string CHALLENGE_HOLDING_TANK = "ChallengeHoldingTank";

		public const string INITIAL_LOGIN_PROMPT = "InitialLoginPrompt";

		public const string ONLINE_REQUIRED_FOR_IDENTITY = "OnlineRequiredForIdentity";

		public const string QUEST_POPUPS = "QuestPopupsScreen";

		public const string QUEST_ROLLUP = "QuestRollupScreen";

		public const string POST_GAME_HOLDING_TANK = "PostGameHoldingTank";
	}
}
