/*
 * Startup command that compares a minimum version read from the Gats client against the current
 * bundle version. When the build is older, it instantiates the AppOutOfDate prefab and fills its
 * header and message with localized text, whose keys also come from Gats. A failure to parse
 * either version counts as passing, so the app continues. IsNotEditor and GetCurrentBuildVersion
 * are virtual, so subclasses can change the gate and the version source.
 */
using System;
using BravoNor.Engine;
using BravoNor.Utilities;
using BravoNor.Common;
using BravoNor.LandingScreen;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BravoNor.Application
{
    public class EnforceMinimumAppVersionCommand : TimedCommand
    {
        public const string MIN_APP_VERISON_GATS_KEY = "MinimumAppVersion";
        public const string HEADER_TEXT_GATS_KEY = "MinimumAppVersionHeaderTextKey";
        public const string MESSAGE_TEXT_GATS_KEY = "MinimumAppVersionTextKey";

        private const string PREFAB_PATH = "Bootstrap/AppOutOfDate";

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject(AppContext.AppRootBindingNames.ResourceLoader)]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        protected override void OnExecute()
        {
            if (FailsMinimumAppVersion() && IsNotEditor())
            {
                Retain();
                GameObject prefabInstance = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(PREFAB_PATH, null);

                if (prefabInstance != null)
                {
                    AppOutOfDateView appOutOfDateView = prefabInstance.GetComponent<AppOutOfDateView>();
                    string headerTextGatsKey = GatsClient.GetStringProperty(HEADER_TEXT_GATS_KEY, string.Empty);
                    string messageTextGatsKey = GatsClient.GetStringProperty(MESSAGE_TEXT_GATS_KEY, string.Empty);
                    string translatedHeaderText = LocalizationMapper.TranslateString(headerTextGatsKey);
                    string translatedMessageText = LocalizationMapper.TranslateString(messageTextGatsKey);
                    appOutOfDateView.SetHeaderText(translatedHeaderText);
                    appOutOfDateView.SetMessageText(translatedMessageText);
                }
            }
        }

        private bool FailsMinimumAppVersion()
        {
            // The 0.0.0 default keeps a missing key from blocking, since any parseable current
            // version is equal to or greater than it.
            string minimumAppVersion = GatsClient.GetStringProperty(MIN_APP_VERISON_GATS_KEY, "0.0.0");
            string currentAppVersion = GetCurrentBuildVersion();

            try
            {
                Version minimumVersion = new Version(minimumAppVersion);
                Version currentVersion = new Version(currentAppVersion);
                // Example: minimum 1.2.0 and current 1.1.5 gives CompareTo 1, so the check fails
                // and the screen is shown; equal versions pass, and a string like 1.2.0-beta makes
                // the Version constructor throw into the catch below.
                return minimumVersion.CompareTo(currentVersion) > 0;
            }
            catch (Exception e)
            {
                ChannelLogger.LogError("RESOURCE_LOADING", $"Unable to check minimum app version. min: {minimumAppVersion} current: {currentAppVersion}, reason: {e}");
                return false;
            }
        }

        protected virtual bool IsNotEditor()
        {
            return true;
        }

        protected virtual string GetCurrentBuildVersion()
        {
            return CurrentBundleVersion.Version;
        }
    }
}
