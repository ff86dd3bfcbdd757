/*
 * Ends an in-progress matchmaking attempt. It clears the model's matchmaking flag, records a
 * matchmaking-cancel progress metric, stops the gameplay matchmaking tracker and finally asks the
 * matchmaking client to cancel.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Matchmaking
{
    public class MatchMakingDismissedCommand : HeroesCommand
    {
        [Inject]
        public IMatchmakingClient MatchmakingClient { private get; set; }
        [Inject]
        public CopernicusGameplayMatchmakingTracker CopernicusGameplayMatchmakingTracker { private get; set; }
        [Inject]
        public PvPMatchProgressTracker PvPMatchProgressTracker { private get; set; }
        [Inject]
        public PvpModel PvpModel { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            ChannelLogger.LogDebug("PVP", "MatchMakingDismissedCommand.Execute");
            // The flag is cleared before the client is told to cancel, so anything that runs
            // during CancelMatchmaking already sees IsCurrentlyMatchmaking as false.
            PvpModel.IsCurrentlyMatchmaking = false;
            PvPMatchProgressTracker.Send(PvPMatchProgressMetricsEvent.MatchMakingCancel);
            CopernicusGameplayMatchmakingTracker.CancelTracking();
            MatchmakingClient.CancelMatchmaking();
        }
    }
}
