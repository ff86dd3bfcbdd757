/*
 * Copies the outcome of a PvP star reward into the shared gameplay metrics event, then announces
 * that the data is in place. Stars earned come from the calculator as base plus streak stars.
 * Balance and rank are read fresh from PvpDataService, so the service must already hold the
 * post-match data. Record mutates the event object passed to the constructor rather than producing
 * a new one.
 */
using BravoNor.Engine;
using BravoNor.GameOver;
using BravoNor.PVP;

namespace BravoNor.CopernicusEvents
{
    public class PvpStarRewardsRecorder : IPvpStarRewardsRecorder
    {
        private readonly CopernicusGameplayEvent CopernicusGameplayEvent;
        private readonly PvpMode PvpGameMode;
        private readonly IStarRewardsCalculator StarRewardsCalculator;
        private readonly PvpDataService PvpDataService;
        private readonly ChannelLogger ChannelLogger;
        private readonly RecordRankedPvpStarsEarnedSignal RecordRankedPvpStarsEarnedSignal;

        public PvpStarRewardsRecorder(CopernicusGameplayEvent copernicusGameplayEvent,
                                      PvpMode pvpMode,
                                      IStarRewardsCalculator starRewardsCalculator,
                                      PvpDataService pvpDataService,
                                      ChannelLogger logger,
                                      RecordRankedPvpStarsEarnedSignal recordSignal)
        {
            CopernicusGameplayEvent = copernicusGameplayEvent;
            PvpGameMode = pvpMode;
            StarRewardsCalculator = starRewardsCalculator;
            PvpDataService = pvpDataService;
            ChannelLogger = logger;
            RecordRankedPvpStarsEarnedSignal = recordSignal;
        }

        public void Record()
        {
            CopernicusGameplayEvent.PvpGameMode = PvpGameMode;
            // Example: 3 base stars plus 1 streak star records StarsEarned as 4.
            CopernicusGameplayEvent.StarsEarned = StarRewardsCalculator.StarsToGain + StarRewardsCalculator.StreakStarsToGain;

            var updatedPvpData = PvpDataService.GetPvpData();
            CopernicusGameplayEvent.StarBalance = updatedPvpData.Stars;
            CopernicusGameplayEvent.PlayerRank = updatedPvpData.Rank;

            ChannelLogger.LogDebug("METRICS",
                $"Recording PvP Star Reward data, GameMode = {PvpGameMode}, StarsEarned = {CopernicusGameplayEvent.StarsEarned}, StarBalance = {updatedPvpData.Stars}, PlayerRank = {updatedPvpData.Rank}"
            );

            // Dispatch comes last so listeners see every field already written.
            RecordRankedPvpStarsEarnedSignal.Dispatch();
        }
    }
}
