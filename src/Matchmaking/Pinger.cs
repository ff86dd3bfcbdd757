/*
 * Declares the stats callback delegate and a pinger that accepts extra keyed stats.
 */
namespace BravoNor.Matchmaking
{
    public delegate void PingStatsHandler(PingStats stats);

    public interface Pinger {

        void Ping();

        void AdditionalStats(string key, object value);
    }
}
