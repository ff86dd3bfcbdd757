/*
 * Routes BestHTTP's log output into the game's ChannelLogger on the "NET" channel. Each log method
 * builds a closure that formats the message with the matching Format string, and the action router
 * runs it on the main thread. The Level that BestHTTP filters on is recomputed on every read from
 * the NET channel's current threshold. Changing that threshold therefore takes effect without
 * rebuilding the logger.
 */
using System;
using BestHTTP.Logger;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using Debug = UnityEngine.Debug;

namespace BravoNor.NetworkRequest
{
    public class BestHttpChannelLogger : ILogger
    {
        private readonly ChannelLogger ChannelLogger;
        private readonly LogLevelChanger LogLevelChanger;
        private readonly IActionRouter ActionRouter;

        public BestHttpChannelLogger(ChannelLogger channelLogger, LogLevelChanger logLevelChanger, IActionRouter actionRouter)
        {
            ChannelLogger = channelLogger;
            LogLevelChanger = logLevelChanger;
            ActionRouter = actionRouter;
            FormatVerbose = "[BestHttp I] [{0}]: {1}"; 
            FormatInfo = "[BestHttp I] [{0}]: {1}";
            FormatWarn = "[BestHttp W] [{0}]: {1}";
            FormatErr = "[BestHttp Err] [{0}]: {1}";
            FormatEx = "[BestHttp Ex] [{0}]: {1} - Exception: {2}";

            Level = UnityEngine.Debug.isDebugBuild ? Loglevels.Warning : Loglevels.Error;
        }

        public Loglevels Level
        {
            get
            {
                // Mapping example: a NET threshold of DEBUG yields Information and VERBOSE yields
                // All, while EXCEPTION or any unlisted value yields None, which turns BestHTTP
                // logging off.
                switch (LogLevelChanger.GetThreshold("NET"))
                {
                    case ChannelLoggerLevel.DEBUG:
                        return Loglevels.Information;
                    case ChannelLoggerLevel.ERROR:
                        return Loglevels.Error;
                    case ChannelLoggerLevel.VERBOSE:
                        return Loglevels.All;
                    case ChannelLoggerLevel.WARNING:
                        return Loglevels.Warning;
                    case ChannelLoggerLevel.EXCEPTION:
                        return Loglevels.None;
                    default:
                        return Loglevels.None;
                }
            }
            set { }
        }

        public string FormatVerbose { get; set; }
        public string FormatInfo { get; set; }
        public string FormatWarn { get; set; }
        public string FormatErr { get; set; }
        public string FormatEx { get; set; }

        public void Verbose(string division, string verb)
        {
            // The format string is read inside the lambda, so the output uses the Format
            // property's value when the action runs on the main thread, not when it was queued.
            ActionRouter.RouteActionToMainThread(() => ChannelLogger.LogVerbose("NET", string.Format(FormatVerbose, division, verb)));
        }

        public void Information(string division, string info)
        {
            // BestHTTP information messages are logged at the channel's debug level.
            ActionRouter.RouteActionToMainThread(() => ChannelLogger.LogDebug("NET", string.Format(FormatInfo, division, info)));
        }

        public void Warning(string division, string warn)
        {
            ActionRouter.RouteActionToMainThread(() => ChannelLogger.LogWarning("NET", string.Format(FormatWarn, division, warn)));
        }

        public void Error(string division, string err)
        {
            ActionRouter.RouteActionToMainThread(() => ChannelLogger.LogError("NET", string.Format(FormatErr, division, err)));
        }

        public void Exception(string division, string msg, Exception ex)
        {
            // Exceptions are logged at error level, with the exception inserted into the message
            // through String.Format.
            ActionRouter.RouteActionToMainThread(() => ChannelLogger.LogError("NET", string.Format(FormatEx, division, msg, ex)));
        }
    }
}
