/*
 * Pings the persistence server and reports the result. Ping builds the endpoint URL and hands it
 * to the PingSender, with OnComplete and OnError as callbacks. Key/value stats queued through
 * AdditionalStats wait in AddedStats until the next ping completes. They are then passed to the
 * merge along with the response stats, and the response stats go out through PingStatsSignal.
 * Errors go to the retry signal instead.
 */
using System;
using System.Collections;
using Lanronix.Copernicus;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Dtos;
using BravoNor.NetworkRequest;
using BravoNor.PVP;

namespace BravoNor.Matchmaking
{
    public class AsynchPinger : Pinger
    {
        private readonly PingSender PingBoss;
        private readonly ServerEnvironment ServerEnvironment;
        private readonly PingStatsSignal PingStatsSignal;
        private readonly SendCopernicusPvpRetrySignal ReportErrorSignal;
        private readonly Hashtable AddedStats;

        [Construct]
        public AsynchPinger(PingSender pingBoss, ServerEnvironment serverEnvironment, PingStatsSignal pingStatsSignal, SendCopernicusPvpRetrySignal reportErrorSignal)
        {
            ReportErrorSignal = reportErrorSignal;
            PingBoss = pingBoss;
            ServerEnvironment = serverEnvironment;
            PingStatsSignal = pingStatsSignal;
            AddedStats = new Hashtable();
        }

        public void Ping()
        {
            // The base URL is followed directly by "v1" with no separator inserted, so it must
            // already end in a slash to produce a path ending in /v1/ping.
            var pingUrl = String.Format("{0}{1}/{2}",
                                        ServerEnvironment.GetBasePersistenceUrl(),
                                        "v1",
                                        "ping");

            PingBoss.Send(pingUrl, OnComplete, OnError);
        }

        public void AdditionalStats(string key, object value)
        {
            // Adding the same key again before a ping completes replaces the queued value.
            AddedStats[key] = value;
        }

        private void OnError(ServerErrorResponseDto error)
        {
            ReportErrorSignal.Dispatch(error);
        }

        /// <summary>
        /// Queued stats are cleared only on success; after an error they stay queued and go along
        /// with the next completed ping.
        /// </summary>
        protected virtual void OnComplete(PingStats stats)
        {
            HashtableMerger.Merge(AddedStats, stats.Stats);
            PingStatsSignal.Dispatch(stats);
            AddedStats.Clear();
        }
    }
}
