/*
 * Builds and sends PvP match progress metric rows, each tagged with a session GUID, the event name
 * and the current matchmaking ticket. BeginTracking must run before Send, since otherwise the
 * session id key is added with a null value. Each later Send reuses the same GUID until
 * BeginTracking is called again.
 */
using BravoNor.Multiplayer.Networking;
using System;
using System.Collections;
using BravoNor.PVP;

namespace BravoNor.CopernicusEvents
{
    public class PvPMatchProgressTracker
    {
        [Inject]
        public CopernicusDataMergerAndSender CopernicusDataMergerAndSender { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public PvpSamplingKeyProvider SamplingKeyProvider { private get; set; }

        public const string PVP_MM_PROGRESS_TABLE = "PvP_Match_Progress";

        public const string PVP_MM_PROGRESS_EVENT_KEY = "Event";
        public const string PVP_MM_PROGRESS_GUID_KEY = "PvPSessionID";
        public const string PVP_MM_PROGRESS_MATCHID_KEY = "MatchID";

        public string SessionGuid;

        public virtual void BeginTracking()
        {
            SessionGuid = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Uses Hashtable.Add, so a table that already holds any of the three keys throws
        /// ArgumentException; Send passes a fresh table each time.
        /// </summary>
        public virtual void PopulatePayload(Hashtable hashTable, PvPMatchProgressMetricsEvent eventType)
        {
            hashTable.Add(PVP_MM_PROGRESS_GUID_KEY, SessionGuid);
            hashTable.Add(PVP_MM_PROGRESS_EVENT_KEY, eventType.ToString());
            hashTable.Add(PVP_MM_PROGRESS_MATCHID_KEY, PvpModel.MatchmakingTicket);
        }

        public virtual void Send(PvPMatchProgressMetricsEvent eventType)
        {
            Hashtable hashtable = new Hashtable();

            PopulatePayload(hashtable, eventType);
            CopernicusDataMergerAndSender.Send(PVP_MM_PROGRESS_TABLE, hashtable, SamplingKeyProvider);
        }
    }
}
