using System.Collections;

namespace BravoNor.Common
{
    /// <summary>
    /// Sends every unhandled exception and every logged exception or assert to the telemetry
    /// client's Crash table, once the client is initialized.
    /// </summary>
    public class CopernicusCrashPoster : CrashPoster
    {
        public const string CRASH_TABLE_NAME = "Crash";

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        protected override void Post(string message, string stackTrace)
        {
            if (!CopernicusClient.IsInitialized())
            {
                return;
            }
            Hashtable payload = CopernicusClient.GetBasePayload();
            payload["ErrorDetail"] = message;
            payload["ErrorDebug"] = stackTrace;
            CopernicusClient.SendMetric(CRASH_TABLE_NAME, payload);
        }
    }
}
