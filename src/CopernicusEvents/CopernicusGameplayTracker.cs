/*
 * Subscribes to the match signals and writes each one into the single injected gameplay event,
 * which is reused from match to match. StartTracking must run before the game is ready.
 * OnGameReady then resets the per-match fields and records the start time and battery state. The
 * record signals fill in the rest in whatever order they arrive. OnGameEnded completes the timing,
 * battery and network fields and then asks for the event to be sent.
 */
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Fills the shared gameplay event over each match: the setup when the game is ready, the
    /// turn count, Elo change, decks and reward choice as they are recorded, and the time, battery
    /// and network state when the game ends, which sends it.
    /// </summary>
    public class CopernicusGameplayTracker
    {
        [Inject]
        public CopernicusGameplayEvent CopernicusGameplayEvent { private get; set; }

        [Inject]
        public GameReadySignal GameReadySignal { private get; set; }

        [Inject]
        public GameEndedSignal GameEndedSignal { private get; set; }

        [Inject]
        public GameOverSignal GameOverSignal { private get; set; }

        [Inject]
        public RecordTurnCountForMetricsSignal RecordTurnCountForMetricsSignal { private get; set; }

        [Inject]
        public RecordPveEloUpdateSignal RecordPveEloUpdateSignal { private get; set; }

        [Inject]
        public RecordDecksForMetricsSignal RecordDecksForMetricsSignal { private get; set; }

        [Inject]
        public RecordCardRewardChoiceSelectionSignal RecordCardRewardChoiceSelectionSignal { private get; set; }

        [Inject]
        public SendCopernicusGameplayEventSignal SendCopernicusGameplayEventSignal { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public TimeProvider TimeProvider { private get; set; }

        [Inject]
        public IBatteryLevelMonitor BatteryLevelMonitor { private get; set; }

        [Inject]
        public NimbleNetwork NimbleNetwork { private get; set; }

        /// <summary>
        /// Real seconds since startup when the game became ready. OnGameEnded reads the same clock,
        /// so the difference is the match length; for example, 130.5 - 10.0 gives 120.5 seconds.
        /// </summary>
        private float GameStartTime;

        public void StartTracking()
        {
            GameReadySignal.AddListener(OnGameReady);
            // Each recorded turn count replaces the previous one. The reset to zero at game ready
            // covers a match that never reports a count.
            RecordTurnCountForMetricsSignal.AddListener(turnCount => CopernicusGameplayEvent.TurnCount = turnCount);
            // A true game-over value records a win, and false records a loss.
            GameOverSignal.AddListener(won => CopernicusGameplayEvent.EndOfGameState = won ? CopernicusGameplayEndOfGameState.Won : CopernicusGameplayEndOfGameState.Lost);
            RecordPveEloUpdateSignal.AddListener(OnPveEloUpdated);
            RecordDecksForMetricsSignal.AddListener(OnDecksRecorded);
            RecordCardRewardChoiceSelectionSignal.AddListener(OnRewardChoiceSelected);
            GameEndedSignal.AddListener(OnGameEnded);
        }

        private void OnGameReady()
        {
            var gameplayEvent = CopernicusGameplayEvent;
            gameplayEvent.IsPvPMatch = MatchType.IsPvp();
            gameplayEvent.HeroUsed = GameConfig.PlayerSelectionData.HeroId;
            gameplayEvent.PlayerDeckId = GameConfig.PlayerSelectionData.DeckId;
            // The opponent's selection data may be null, and then the opponent hero is null too.
            gameplayEvent.OpponentHeroId = GameConfig.OpponentSelectionData?.HeroId;
            gameplayEvent.ProgressionId = GameConfig.ProgressionNode.ProgressionId;
            gameplayEvent.NodeId = GameConfig.ProgressionNode.NodeId;
            // These zeros and nulls clear values that the record signals set later, so a match
            // that never raises one of them does not report the previous match's value.
            gameplayEvent.TurnCount = 0;
            gameplayEvent.NewPlayerElo = 0;
            gameplayEvent.PlayerEloChange = 0;
            gameplayEvent.PlayerDeckData = null;
            gameplayEvent.OpponentDeckData = null;
            gameplayEvent.RewardChoiceOne = 0;
            gameplayEvent.RewardChoiceTwo = 0;
            gameplayEvent.RewardChosen = 0;
            gameplayEvent.StarsEarned = 0;
            gameplayEvent.StarBalance = 0;
            gameplayEvent.PlayerRank = 0;
            // Battery drain is only meaningful when the device is not charging through the match.
            gameplayEvent.ReportBatteryLevelChange = !BatteryLevelMonitor.IsCharging;
            gameplayEvent.BatteryLevelAtStart = BatteryLevelMonitor.CurrentBatteryLevel;
            GameStartTime = TimeProvider.GetRealTimeSinceStartup();
        }

        /// <summary>
        /// The update carries the Elo before the match and the change.
        /// </summary>
        private void OnPveEloUpdated(int previousElo, int eloChange)
        {
            // The new Elo is the sum of the two values; for example, a previous Elo of 1200 and a
            // change of -15 give 1185.
            CopernicusGameplayEvent.NewPlayerElo = previousElo + eloChange;
            CopernicusGameplayEvent.PlayerEloChange = eloChange;
        }

        /// <summary>
        /// The local player's deck comes first, then the opponent's.
        /// </summary>
        private void OnDecksRecorded(DeckData[] decks, string playerDeckId)
        {
            // An empty array leaves both decks null, and a single deck leaves only the opponent's
            // deck null. The deck id given here replaces the one taken from the config at game
            // ready.
            CopernicusGameplayEvent.PlayerDeckData = decks.Length > 0 ? decks[0] : null;
            CopernicusGameplayEvent.OpponentDeckData = decks.Length > 1 ? decks[1] : null;
            CopernicusGameplayEvent.PlayerDeckId = playerDeckId;
        }

        private void OnRewardChoiceSelected(int choiceOne, int choiceTwo, int chosen)
        {
            CopernicusGameplayEvent.RewardChoiceOne = choiceOne;
            CopernicusGameplayEvent.RewardChoiceTwo = choiceTwo;
            CopernicusGameplayEvent.RewardChosen = chosen;
        }

        private void OnGameEnded()
        {
            var gameplayEvent = CopernicusGameplayEvent;
            gameplayEvent.GameTimeSeconds = TimeProvider.GetRealTimeSinceStartup() - GameStartTime;
            // The &= keeps the flag only if the device was not charging at the start or at the
            // end; charging at either point drops the battery report.
            gameplayEvent.ReportBatteryLevelChange &= !BatteryLevelMonitor.IsCharging;
            gameplayEvent.BatteryLevelAtEnd = BatteryLevelMonitor.CurrentBatteryLevel;
            // Any status other than NotReachable counts as the network being up.
            gameplayEvent.IsNetworkUp = NimbleNetwork.GetNetworkStatus() != NimbleBridge_Network.NimbleBridge_Network_Status.NotReachable;
            // This is dispatched last, after every end-of-game field is written, so the sender
            // receives the complete event.
            SendCopernicusGameplayEventSignal.Dispatch();
        }
    }
}
