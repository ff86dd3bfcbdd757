using System;
using System.Collections;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Sends every unhandled exception and every logged exception or assert to the telemetry
    /// client's Crash table, once the client is initialized.
    /// </summary>
    public class CopernicusCrashPoster
    {
        public const string CRASH_TABLE_NAME = "Crash";

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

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
                Post(exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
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
