/*
 * Holds string keys for boolean settings, of the kind GatsClientInterface.GetBooleanProperty
 * takes.
 */
namespace BravoNor.Common {
	public static class GatsBoolValue {
		public const string IS_ARENA_LOCKED = "IsArenaLocked";
		/// <summary>
		/// The narrative keys all share the TurnOffNarratives_ prefix, so their constant names
		/// differ from the strings actually stored.
		/// </summary>
		public const string IS_NARRATIVE_PROLOGUE_DISABLED = "TurnOffNarratives_Prologue";
		public const string IS_NARRATIVE_ZOMBIEHQ_DISABLED = "TurnOffNarratives_ZombieHQ";
		public const string IS_NARRATIVE_PLANTHQ_DISABLED = "TurnOffNarratives_PlantHQ";
		public const string IS_NARRATIVE_HEROINTRO_DISABLED = "TurnOffNarratives_HeroIntro";
		public const string IS_NARRATIVE_PROGRESSION_DISABLED = "TurnOffNarratives_Progression";
	}
}
