/*
 * Holds one ping's stats as key/value pairs, with PingTime reserved for the measured round trip.
 */
using System.Collections;
using BravoNor.CopernicusEvents;

namespace BravoNor.Matchmaking
{
    public class PingStats
    {
        public const string PINGTIME_KEY = "PingTime";
        public readonly Hashtable Stats = new Hashtable();
    }
}
