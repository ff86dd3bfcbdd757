/*
 * Records ranked PvP star reward metrics when the finished match qualifies. Execute checks the
 * debug override or a ranked PvP match. It then builds a StarRewardsCalculator from the current
 * and previous rank profile data and hands it, with the injected event, mode and services, to a
 * new PvpStarRewardsRecorder. Any exception during recording is logged as a warning and swallowed,
 * so a metrics failure does not escape the command.
 */
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Engine;
using BravoNor.GameOver;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;

namespace BravoNor.CopernicusEvents
{
    public class RecordApplicableRankedPvpStarRewardsCommand : HeroesCommand
    {
        [Inject]
        public RecordRankedPvpStarsEarnedSignal RecordRankedPvpStarsEarnedSignal { private get; set; }

        [Inject]
        public PvpRankViewDataProvider PvpRankViewDataProvider { private get; set; }

        [Inject]
        public CopernicusGameplayEvent CopernicusGameplayEvent { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public PvpDataService PvpDataService { private get; set; }

        public override void Execute()
        {
            // The debug flag alone is enough: with it set, recording runs even for PvE or casual
            // matches, and the mode passed on is whatever PvpModel holds.
            if (DebugConfig.ForceRankedPvpRewardsMoments ||
            (MatchType.IsPvp() && PvpModel.Mode == PvpMode.Ranked))
            {
                RecordPvpAndStarRewardMetrics();
            }
        }

        private void RecordPvpAndStarRewardMetrics()
        {
            try
            {
                ChannelLogger.LogVerbose("METRICS", "WinGameWebResponseReceivedSignal received. Recording PvP star rewards metrics.");

                PvpRankProfileData currentProfileData = PvpRankViewDataProvider.GetCurrentProfileData();
                PvpRankProfileData prevProfileData = PvpRankViewDataProvider.GetPreviousProfileData();

                var starRewardsCalculator = new StarRewardsCalculator(currentProfileData, prevProfileData);

                var recorder = new PvpStarRewardsRecorder(CopernicusGameplayEvent,
                                                          PvpModel.Mode,
                                                      starRewardsCalculator,
                                                      PvpDataService,
                                                      ChannelLogger,
                                                      RecordRankedPvpStarsEarnedSignal);

                recorder.Record();
            }
            catch (System.Exception e)
            {
                ChannelLogger.LogWarning("METRICS", e.Message);
            }
        }
    }
}
