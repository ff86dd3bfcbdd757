/*
 * Sends a PvpBackgroundEvent row only when the injected match type is PvP. The row carries the
 * base payload plus the current matchmaking ticket as MatchID and is sent with the PvP sampling
 * key provider.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;

namespace BravoNor.CopernicusEvents
{
    public class TrackPvpBackgroundEventsCommand : HeroesCommand
    {
        public const string METRICS_TABLE = "PvpBackgroundEvent";
        // "MatchID" is not part of the platform common/system headers for PvAZ
        public const string MATCHID_KEY = "MatchID";

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public PvpSamplingKeyProvider SamplingKeyProvider { private get; set; }

        public override void Execute()
        {
            // Outside PvP matches the command does nothing.
            if (MatchType.IsPvp())
            {
                Hashtable payload = CopernicusClient.GetBasePayload();
                // Hashtable.Add throws if the base payload already holds MatchID.
                payload.Add(MATCHID_KEY, PvpModel.MatchmakingTicket);
                CopernicusClient.SendMetric(METRICS_TABLE, payload, SamplingKeyProvider);
            }
        }
    }
}
