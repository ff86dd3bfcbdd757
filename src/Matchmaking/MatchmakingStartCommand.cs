/*
 * Starts a matchmaking attempt in three ordered steps: fill the PvP model with this player's
 * selection data, start tracking and send a ping, then issue the match request. Player data is set
 * first so the request sees the current selection. Tracking begins before the request, so the
 * session and ping stats cover the whole attempt. Challenge mode targets the model's
 * OpponentPlayerId through the challenge client, and every other mode goes through the regular
 * matchmaking client.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;
using Lanronix.Copernicus;

namespace BravoNor.Matchmaking
{
    public class MatchmakingStartCommand : HeroesCommand
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }
        [Inject]
        public IMatchmakingClient MatchmakingClient { private get; set; }
        [Inject]
        public IChallengeMatchmakingClient ChallengeMatchmakingClient { private get; set; }
        [Inject]
        public PvpModel PvpModel { private get; set; }
        [Inject]
        public CopernicusGameplayMatchmakingTracker CopernicusMatchmakingTracker { private get; set; }
        [Inject]
        public PvPMatchProgressTracker PvPMatchProgressTracker { private get; set; }
        [Inject]
        public Pinger PingTracker { private get; set; }
        [Inject]
        public SamplingKeyProvider SamplingKeyProvider { private get; set; }
        [Inject]
        public LocalDataStore.LocalDataProvider LocalDataProvider { private get; set; }

        public override void Execute()
        {
            SetPvpModelData();
            StartTracking();
            FindMatch();
        }

        private void FindMatch()
        {
            // The challenge mode challenges a specific opponent instead of joining the open queue.
            if (PvpModel.Mode == PvpMode.PvpChallenge)
            {
                ChallengeMatchmakingClient.CreateChallengeAsync(PvpModel.OpponentPlayerId);
            }
            else
            {
                MatchmakingClient.FindMatchAsync();
            }
        }

        private void StartTracking()
        {
            CopernicusMatchmakingTracker.BeginTracking();
            PvPMatchProgressTracker.BeginTracking();
            // BeginTracking runs first, so SessionGuid is read after tracking has started; the two
            // stats queued here are attached to the report of the ping sent just below.
            PingTracker.AdditionalStats("PvPSessionID", PvPMatchProgressTracker.SessionGuid);
            PingTracker.AdditionalStats("Event", PvPMatchProgressMetricsEvent.MatchMakingStart.ToString());
            PingTracker.Ping();
        }

        private void SetPvpModelData()
        {
            var localData = LocalDataProvider.GetLocalData();
            // The model is reset before the new values are assigned, and the usage-sharing setting
            // from local data decides IsTracked.
            PvpModel.ResetPlayerData();
            PvpModel.PlayerSelectionData = GameConfig.PlayerSelectionData;
            PvpModel.PlayerSelectionData.TrackingSamplingKey = SamplingKeyProvider.GetSamplingKey();
            PvpModel.PlayerSelectionData.IsTracked = localData.EnableUsageSharing;
        }
    }
}
