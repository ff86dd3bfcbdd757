/*
 * Sends one ping that carries in-game match stats: the matchmaking ticket as the match ID, the
 * injected round count, the match tracker's session GUID and the InGame event name.
 */
using BravoNor.Application;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Networking;
using BravoNor.CopernicusEvents;

namespace BravoNor.PVP {
    public class InPvpGamePingCommand : HeroesCommand {
        [Inject]
        public Pinger PingTracker { private get; set;}

        [Inject]
        public PvpModel PvpModel { private get; set;}

        [Inject]
        public int Rounds { private get; set; }

        [Inject]
        public PvPMatchProgressTracker PvPMatchProgressTracker { private get; set; }

        public override void Execute() {
            PingTracker.AdditionalStats("MatchID", PvpModel.MatchmakingTicket);
            PingTracker.AdditionalStats("NumberOfRounds", Rounds);
            PingTracker.AdditionalStats("PvPSessionID", PvPMatchProgressTracker.SessionGuid);
            PingTracker.AdditionalStats("Event", PvPMatchProgressMetricsEvent.InGame.ToString());
            // All four stats are added before Ping is called.
            PingTracker.Ping();
        }
    }
}
