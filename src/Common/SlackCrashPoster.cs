using System;
using BravoNor.Engine;
using BravoNor.Multiplayer.Config;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Debug builds' crash report for the team channel. There is no channel to post to here, so
    /// the report is written to the log instead.
    /// </summary>
    public class SlackCrashPoster
    {
        [Inject]
        public BuildInfoProvider BuildInfoProvider { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        private bool IsListening;

        public void StartListening()
        {
            if (IsListening)
            {
                return;
            }
            IsListening = true;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            UnityEngine.Application.logMessageReceived += OnLogMessageReceived;
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            if (args.ExceptionObject is Exception exception)
            {
                Post(exception.Message, exception.StackTrace);
            }
        }

        private void OnLogMessageReceived(string logString, string stackTrace, LogType type)
        {
            if (type == LogType.Exception || type == LogType.Assert)
            {
                Post(logString, stackTrace);
            }
        }

        private void Post(string message, string stackTrace)
        {
            ChannelLogger.LogWarning("CRASH", $"Crash report, build {BuildInfoProvider.GetBuildVersion()} (not posted, logged only): {message}\n{stackTrace}");
        }
    }
}
