/*
 * Decides whether a stretch of inactivity is long enough to end a PvP session. It compares the
 * time against the PvpInactivityTime environment property from the GATS client, which defaults to
 * 45 seconds.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Utilities;

namespace BravoNor.PVP {
    public class InactiveTimeThresholdDecider {
        private const string PVP_INACTIVITYTIME = "PvpInactivityTime";
        public const int DEFAULT_SECONDS = 45;

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public DefineReader Defines { private get; set;}

        public virtual bool HasExceededThreshold(float timeInactive) {
            // In the editor the threshold is never reported as exceeded.
            if (Defines.IsEditor()) {
                return false;
            }
            float secondsBeforeKickout = GatsClient.GetEnvironmentIntegerProperty(PVP_INACTIVITYTIME, DEFAULT_SECONDS);
            // Reaching the limit counts as exceeding it: with the default, 45.0 seconds returns
            // true.
            return timeInactive >= secondsBeforeKickout;
        }
    }
}
