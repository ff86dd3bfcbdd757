/*
 * Debug overlay that catches the first unhandled exception, Exception log or Assert log and shows
 * it with build and user details. StartListening stores both providers and hooks AppDomain
 * unhandled exceptions and Unity's log stream. On the first hit, every hook is removed, so later
 * errors do not replace the shown message. The message is then formatted, an automation id is set
 * and the UI is shown with time scale 0. StartListening must run before any error, because
 * HandleException uses both providers.
 */
using System;
using BravoNor.Identity;
using BravoNor.Multiplayer.Config;
using TMPro;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    public class DebugGlobalExceptionHandlerView : View
    {
        public TextMeshProUGUI                          ErrorMessage;
        public AutomationFindable                       AutomationFindable;
        public GameObject                               ExceptionHandlerUI;
        public BuildInfoProvider                        BuildInfoProvider;
        public IdentityProvider                         IdentityProvider;

        public void StartListening(BuildInfoProvider buildInfoProvider, IdentityProvider identityProvider)
        {
            BuildInfoProvider = buildInfoProvider;
            IdentityProvider = identityProvider;
            AddListeners();
        }

        private void AddListeners()
        {
            AppDomain.CurrentDomain.UnhandledException += OnHandleUnresolvedException;
            UnityEngine.Application.logMessageReceived += OnHandleLogCallback;
        }

        private void RemoveListeners()
        {
            AppDomain.CurrentDomain.UnhandledException -= OnHandleUnresolvedException;
            UnityEngine.Application.logMessageReceived -= OnHandleLogCallback;
        }

        private void OnHandleUnresolvedException(object sender, UnhandledExceptionEventArgs args)
        {
            // ExceptionObject is typed as object, so a thrown value that is not an Exception is
            // ignored.
            if (args != null && args.ExceptionObject is Exception)
            {
                Exception exp = (Exception)args.ExceptionObject;
                HandleException(exp.Source + "\n" + exp.Message, exp.StackTrace);
            }
        }

        private void OnHandleLogCallback(string logString, string stackTrace, LogType type)
        {
            if (type == LogType.Exception || type == LogType.Assert)
            {
                HandleException(logString, stackTrace);
            }
        }

        private void HandleException(string logString, string stackTrace)
        {
            // The hooks are removed first, so only the first error is shown.
            RemoveListeners();

            // Logged at Log level, so this line does not re-enter OnHandleLogCallback.
            UnityEngine.Debug.Log(logString + stackTrace);
            string userId = IdentityProvider.HasIdentity() ? IdentityProvider.GetIdentity() : "NO_IDENTITY";

            SetErrorMessage(logString, stackTrace, BuildInfoProvider.GetBuildVersion(), userId);

            AutomationFindable.AutomationId = "DebugGlobalExceptionHandlerView";
            Show();
        }
 
        private void SetErrorMessage(string logString, string stackTrace, string buildVersion, string identity)
        {
            var message = string.Format("Build: {0}\nUserID: {1}\n{2}\n---------\n{3}", buildVersion, identity, logString, AdornStackTrace(stackTrace));
            ErrorMessage.text = message;
        }

        private string AdornStackTrace(string stackTrace)
        {
            // Each stack line gets a dash and a TextMeshPro <nobr> space in front of it, so "a\nb"
            // becomes "-<nobr> </nobr>a\n-<nobr> </nobr>b".
            stackTrace = "-<nobr> </nobr>" + stackTrace.Replace("\n", "\n-<nobr> </nobr>");
            return stackTrace;
        }

        private void Show()
        {
            // A time scale of zero halts scaled time while the overlay is shown.
            Time.timeScale = 0.0f;
            ExceptionHandlerUI.SetActive(true);
        }
    }
}
