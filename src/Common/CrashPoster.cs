/*
 * Hooks two global sources, the app domain's unhandled exceptions and Unity's log callback, and
 * funnels both into one abstract Post that subclasses implement.
 */
using System;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Once listening, posts every unhandled exception and every logged exception or assert.
    /// </summary>
    public abstract class CrashPoster
    {
        private bool IsListening;

        public void StartListening()
        {
            // The flag makes repeated calls harmless. Without it, each call would add another pair
            // of handlers and post each crash more than once.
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
            // ExceptionObject need not be an Exception; such objects are ignored.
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

        protected abstract void Post(string message, string stackTrace);
    }
}
