/*
 * Sends the SessionStart row: the base payload plus launch type, load time, age and an empty FBID.
 * Nothing is sent while the client is not initialized. Any exception raised while building or
 * sending, including the one for an unmapped launch type, is logged on the METRICS channel and
 * does not reach the caller.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.AgeGate;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Input for the command below. The app-launch command fills LoadTime in milliseconds since
    /// startup, and the focus command sets it to 0.
    /// </summary>
    public class CopernicusSessionStartEvent
    {
        public int LoadTime;
        public CopernicusSessionStartLaunchType LaunchType;
    }

    public class SendCopernicusSessionStartEventCommand : HeroesCommand
    {
        [Inject]
        public CopernicusSessionStartEvent CopernicusSessionStartEvent { private get; set; }

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        [Inject]
        public AgeValidationService AgeValidationService { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            if (!CopernicusClient.IsInitialized())
            {
                return;
            }

            try
            {
                Hashtable sessionStartPayload = CopernicusClient.GetBasePayload();
                // Hashtable.Add throws if the base payload already holds one of these keys. The
                // catch below logs that failure.
                sessionStartPayload.Add("LaunchType", GetKeyForLaunchType(CopernicusSessionStartEvent.LaunchType));
                sessionStartPayload.Add("LoadTime", CopernicusSessionStartEvent.LoadTime);
                sessionStartPayload.Add("Age", AgeValidationService.GetAge());
                sessionStartPayload.Add("FBID", string.Empty);
                CopernicusClient.SendMetric("SessionStart", sessionStartPayload);
            }
            catch (System.Exception ex)
            {
                ChannelLogger.LogError("METRICS", $"What's causing this?: {ex}");
            }
        }

        /// <summary>
        /// Maps each launch type to the short string stored in the row, so PushNote and LocalNote
        /// become PN and LN. Any other value throws, and Execute catches and logs it.
        /// </summary>
        private string GetKeyForLaunchType(CopernicusSessionStartLaunchType launchType)
        {
            switch (launchType)
            {
                case CopernicusSessionStartLaunchType.Standard:
                    return "Standard";
                case CopernicusSessionStartLaunchType.Upgrade:
                    return "Upgrade";
                case CopernicusSessionStartLaunchType.Install:
                    return "Install";
                case CopernicusSessionStartLaunchType.Foreground:
                    return "Foreground";
                case CopernicusSessionStartLaunchType.PushNote:
                    return "PN";
                case CopernicusSessionStartLaunchType.LocalNote:
                    return "LN";
                default:
                    throw new System.Exception("Cannot convert launch type to string");
            }
        }
    }
}
