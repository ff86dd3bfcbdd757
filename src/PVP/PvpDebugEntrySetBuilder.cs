/*
 * Adds the PvP section of the debug menu. It holds a URL input, toggles for verbose logging, local
 * AI and the test server, actions that reset selections or fire signals, and integer fields for
 * stars, streak stars, rank and forced retry counts. InjectionBinder is a public field that must
 * be set before AddEntries, because several entries resolve instances through it when built or
 * when used. Star and rank edits build a new PvpData and pass it to UpdatePvpData, which writes it
 * and signals the change.
 */
using BravoNor.Utilities;
using UnityEngine;

using BravoNor.Engine;
using BravoNor.Social;
using BravoNor.GameOver;
using BravoNor.Multiplayer.Config;
using BravoNor.Cheats;
using BravoNor.Application;
using BravoNor.Game;
using strange.extensions.injector.api;
using BravoNor.Engine.Dtos;

namespace BravoNor.PVP {

    public class PvpDebugEntrySetBuilder  : DebugEntrySetBuilder {
        public const string PVP_URL_KEY = "pvpUrlKey";
        private const string PVP_LOGGING = "allThePvpLoggings";
        /// <summary>
        /// Assigned from outside before AddEntries is called; PvpDebugScopeCommand sets it.
        /// </summary>
        public IInjectionBinder InjectionBinder;

        [Inject]
        public ResourceInstantiator Instantiator { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set;}

        [Inject]
        public LogLevelChanger Mangler { private get; set;}

        [Inject]
        public PvpSelectionPersister SelectionPersister { private get; set;}

        [Inject]
        public ShowManualChallengeScreenSignal ShowManualChallengeScreenSignal { private get; set; }

        [Inject]
        public DebugConfig CheatsConfig { private get; set;}

        [Inject]
        public PvpDataService PvpDataService { private get; set;}

        public void AddEntries(DebugMenuEntrySet entrySet) {
            AddUrlInputNode(entrySet);
            // The toggle starts as the inverse of the stored flag. A stored 1 shows off, while an
            // unset key reads as 0 and shows on.
            entrySet.AddToggleEntry("PVP/Pvp Logging Verbose",PlayerPrefs.GetInt(PVP_LOGGING)!= 1, TogglePvpLoggingVerbose);
            entrySet.AddToggleEntry("PVP/AI Enabled",InjectionBinder.GetInstance<GameConfig>().LocalPlayerIsAI, ToggleAi);
            entrySet.AddActionEntry("PVP/Reset Selections", ClearModeSelection);
            entrySet.AddActionEntry("PVP/Send AppPause Event", SendAppBackgroundedEvent);
            // These initial values are copied as ints when the entries are built, so later data
            // changes are not reflected in the fields.
            entrySet.AddIntDataEntry("PVP/Stars", PvpDataService.GetPvpData().Stars, SetPvpStars, false);
            entrySet.AddIntDataEntry("PVP/StreakStars", PvpDataService.GetPvpData().StreakStars, SetPvpStreakStars, false);
            entrySet.AddIntDataEntry("PVP/Rank", PvpDataService.GetPvpData().Rank, SetPvpRank, false);
            // Always starts off, whatever URL is stored.
            entrySet.AddToggleEntry("PVP/TestEnv", false, ToggleTestUrl);
            entrySet.AddActionEntry("PVP/Show Star Reward Screen", ShowStarReward);
            entrySet.AddActionEntry("PVP/Manual Challenge", ShowManualChallengeScreenSignal.Dispatch);
            // Both retry counts are read from and written straight into the injected DebugConfig.
            entrySet.AddIntDataEntry("PVP/Forced Polling Retries", CheatsConfig.ForcedPvpPollingRetries, ChangeForcedPollingRetryCount, false);
            entrySet.AddIntDataEntry("PVP/Forced Sending Retries", CheatsConfig.ForcedPvpSendingRetries, ChangeForcedSendingRetryCount, false);
        }

        private void ChangeForcedSendingRetryCount(int value) {
            CheatsConfig.ForcedPvpSendingRetries = value;
        }

        private void ChangeForcedPollingRetryCount(int value) {
            CheatsConfig.ForcedPvpPollingRetries = value;
        }

        private void ShowStarReward() {
            ShowStarRewardsScreenSignal signal = InjectionBinder.GetInstance<ShowStarRewardsScreenSignal>();
            signal.Dispatch();
        }

        /// <summary>
        /// Copies Rank and StreakStars into a new PvpData, so only the star count changes.
        /// UpdatePvpData then persists the data and dispatches the change signal.
        /// </summary>
        private void SetPvpStars(int stars) {
            PvpData pvpData = PvpDataService.GetPvpData();
            PvpData modifiedData = new PvpData() {
                Rank = pvpData.Rank,
                Stars = stars,
                StreakStars = pvpData.StreakStars
            };
            PvpDataService.UpdatePvpData(modifiedData);
        }

        /// <summary>
        /// Changes the cached PvpData object directly. No UpdatePvpData call, write or change
        /// signal follows.
        /// </summary>
        private void SetPvpStreakStars(int streakStars) {
            PvpData pvpData = PvpDataService.GetPvpData();
            pvpData.StreakStars = streakStars;
        }

        private void SetPvpRank(int rank) {
            PvpData pvpData = PvpDataService.GetPvpData();
            PvpData modifiedData = new PvpData() {
                Rank = rank,
                Stars = pvpData.Stars,
                StreakStars = pvpData.StreakStars
            };
            PvpDataService.UpdatePvpData(modifiedData);

        }

        private void SendAppBackgroundedEvent() {
            AppPauseStatusChangedSignal signal = InjectionBinder.GetInstance<AppPauseStatusChangedSignal>();
            // Dispatches the pause-status signal with true.
            signal.Dispatch(true);
        }

        private void ClearModeSelection() {
            SelectionPersister.ResetSelections();
        }

        /// <summary>
        /// Turning the toggle off does nothing; only turning it on switches the URL.
        /// </summary>
        private void ToggleTestUrl(bool enabled) {
            if (enabled) {
                UpdateUrl("https://multiplayer-test.example");
            }
        }

        /// <summary>
        /// Does the same two steps as the URL input callback: the factory is updated at once, and
        /// PlayerPrefs keeps the URL under PVP_URL_KEY.
        /// </summary>
        private void UpdateUrl(string url) {
            MultiplayerUrlFactory multiplayerUrlFactory = InjectionBinder.GetInstance<MultiplayerUrlFactory>();
            multiplayerUrlFactory.SetUrl(url);
            PlayerPrefs.SetString(PVP_URL_KEY, url);
        }

        private void ToggleAi(bool aiEnabled) {
            GameConfig gameConfig = InjectionBinder.GetInstance<GameConfig>();
            gameConfig.LocalPlayerIsAI = aiEnabled;
        }

        /// <summary>
        /// Ignores the toggle argument and flips the stored flag. A stored 1 becomes 0 with level
        /// None; any other value becomes 1 with level Debug.
        /// </summary>
        private void TogglePvpLoggingVerbose(bool toggle) {
            int isEnabled = PlayerPrefs.GetInt(PVP_LOGGING);
            ChannelLoggerLevel level = ChannelLoggerLevel.None;
            if (isEnabled == 1) {
                isEnabled = 0;
            } else {
                isEnabled = 1;
                level = ChannelLoggerLevel.Debug;
            }
            ToggleLevel( isEnabled, level );
        }

        /// <summary>
        /// Stores the flag first, then applies the same level to each of the seven logging channels
        /// listed below.
        /// </summary>
        private void ToggleLevel(int isEnabled, ChannelLoggerLevel level) {
            PlayerPrefs.SetInt(PVP_LOGGING, isEnabled);
			ChannelLogger.LogError("PVP",string.Format("Setting log levels to:{0}",level));
            Mangler.SetThreshold("PVP", level, true);
            Mangler.SetThreshold("RECS", level, true);
            Mangler.SetThreshold("NET", level, true);
            Mangler.SetThreshold("NIM_EVT", level, true);
            Mangler.SetThreshold("GAME", level, true);
            Mangler.SetThreshold("TURN_TIMERS", level, true);
            Mangler.SetThreshold("SCREEN_LOADER", level, true);
        }

        /// <summary>
        /// The field starts with the factory's current base URL. The callback uses the factory
        /// resolved here.
        /// </summary>
        private void AddUrlInputNode(DebugMenuEntrySet entrySet) {
            MultiplayerUrlFactory multiplayerUrlFactory = InjectionBinder.GetInstance<MultiplayerUrlFactory>();
            string initialText = multiplayerUrlFactory.GetBaseUrl();
            System.Action<string> callback = (string url) => {
                multiplayerUrlFactory.SetUrl(url);
                PlayerPrefs.SetString(PVP_URL_KEY,url);
            };
            entrySet.AddInputFieldEntry("PVP/Set pvp url", Instantiator, initialText, callback);
        }
    }
}
