/*
 * Holds public fields only, with no logic or checks, so each value is exactly what the code
 * filling it last wrote; a field that is never set keeps its type's default (0, false or null).
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// The one shared record of the match being played, filled as the match goes and sent as a
    /// Gameplay_PvE or Gameplay_PvP row when it ends.
    /// </summary>
    public class CopernicusGameplayEvent
    {
        public bool IsPvPMatch;
        public string HeroUsed;
        public string OpponentHeroId;
        public float GameTimeSeconds;
        public CopernicusGameplayEndOfGameState EndOfGameState;
        public int TurnCount;
        public bool IsNetworkUp;
        public bool ReportBatteryLevelChange;
        public float BatteryLevelAtStart;
        public float BatteryLevelAtEnd;
        public DeckData PlayerDeckData;
        public DeckData OpponentDeckData;
        public string PlayerDeckId;
        public int NewPlayerElo;
        public int PlayerEloChange;
        public int ProgressionId;
        public string NodeId;
        public int TimesHeroPowerUsed;
        public int TimesBlocked;
        public int GemsEarned;
        public int CurrentGemBalance;
        public int RewardChoiceOne;
        public int RewardChoiceTwo;
        public int RewardChosen;
        public string PvpMatchId;
        public int LifetimePvpGames;
        /// <summary>
        /// In seconds of game time: CopernicusGameplayMatchmakingTracker sets it to the Time.time
        /// when the match is made minus the Time.time at BeginTracking, and leaves it unchanged
        /// after CancelTracking.
        /// </summary>
        public float TimeToMatch;
        public int NumDuplicatePlays;
        public PvpMode PvpGameMode;
        public int StarsEarned;
        public int StarBalance;
        public int PlayerRank;
    }
}
