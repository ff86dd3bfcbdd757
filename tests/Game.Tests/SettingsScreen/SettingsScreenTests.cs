/*
 * Drives the settings overlay from a returning player's landing screen. OpenSettings makes sure a
 * settings button exists, presses it and waits until the overlay is on top. AddControl attaches a
 * control and its view to the overlay, and the test wires the listener as the prefab would. The
 * first test checks which option groups and account button show, that touch detection is off while
 * the overlay is open, and the age-compliance gate on the account button. The second checks that
 * choices persist to freshly read local data, the legal link opened, and that opting out of usage
 * sharing stops telemetry.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.SettingsScreen;
using BravoNor.Utilities;
using Game.Tests.CopernicusEvents;
using Lanronix.Copernicus;
using SelviVik.SettingsScreen;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.SettingsScreen
{
    [Collection("Engine")]
    public class SettingsScreenTests
    {
        // The top bar's settings button as the first scene holds it (the stand-in has no scene), pressed; the overlay it opens.
        private static GameObject OpenSettings(AppHost app)
        {
            // The button is built only when none is found. It is parented under ApplicationRoot
            // and its onClick is wired to HandleButtonPress, the way a scene's button would be.
            GameObject button = GameObject.Find("SettingsButton");
            if (button == null)
            {
                button = new GameObject("SettingsButton");
                button.transform.SetParent(GameObject.Find("ApplicationRoot").transform);
                button.AddComponent<Image>();
                ShowSettingsButtonView view = button.AddComponent<ShowSettingsButtonView>();
                view.PrefabLocation = "Prefabs/UI/SettingsScreen";
                button.AddComponent<Button>().onClick.AddListener(view.HandleButtonPress);
            }
            ScreenLoader screens = app.Get<ScreenLoader>();
            Assert.True(app.Give("SettingsButton"));
            // The wait needs both the top screen's name and the view object, so the view returned
            // below exists.
            Assert.True(app.RunUntil(() => screens.GetTopScreen().Name == "SettingsScreen" && Object.FindObjectOfType<SettingsScreenView>() != null));
            // The overlay's root GameObject is returned, so callers can fetch other view
            // components from it.
            return Object.FindObjectOfType<SettingsScreenView>().gameObject;
        }

        // A control of the overlay, with the listener its prefab wires to the view.
        private static T AddControl<T, TView>(GameObject screen, string name) where T : Selectable where TView : Component
        {
            var control = new GameObject(name);
            control.transform.SetParent(screen.transform);
            // The listener is left to the caller, because each view's handler takes a different
            // argument: a float, a bool or none.
            T selectable = control.AddComponent<T>();
            control.AddComponent<TView>();
            return selectable;
        }

        [Fact]
        public void FromTheLandingScreenSettingsShowTheOutOfGameOptionsAndTheAccountButtonOpeningTheIdentityScreenOnlyToAnAgeCompliantPlayer()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                SettingsTabView tab = OpenSettings(app).GetComponent<SettingsTabView>();

                // On the landing screen only the out-of-game options show, and the account button
                // stays hidden because the player is not yet age-compliant.
                Assert.Equal((true, false, false), (tab.OutOfGameOptions.activeSelf, tab.InGameOptions.activeSelf, tab.AccountsInfoButton.gameObject.activeSelf));
                Assert.False(app.Get<InputNotifierState>().AllowTouchDetection);
                Assert.Equal("Player ID: " + app.Get<IdentityProvider>().GetIdentity(), Object.FindObjectOfType<SettingsScreenView>().PlayerIdText.text);

                app.Get<ScreenLoader>().PopScreen();
                // Popping the overlay returns to the landing screen and turns touch detection back
                // on.
                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen().Name == "LandingScreen" && app.Get<InputNotifierState>().AllowTouchDetection));
                // Age compliance is set while the overlay is closed. Reopening it then shows the
                // account button.
                app.Get<LocalDataProvider>().GetLocalData().IsAgeCompliant = true;
                AccountInfoButtonView account = OpenSettings(app).GetComponent<SettingsTabView>().AccountsInfoButton;
                Assert.True(account.gameObject.activeSelf);

                // As the account button's click does: the social module's identity screen opens.
                account.HandleButtonPress();
                Assert.Equal("Google: signed out", Object.FindObjectOfType<AntFarm.IdentitySettingsView>().GoogleStatusText.text);
            }
        }

        [Fact]
        public void TheSoundAndNotificationChoicesAreKeptForTheNextRunALegalLinkOpensInThePlayersLanguageAndUsageSharingOffStopsTheTelemetry()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                // Each call builds a new provider over the same file paths and reads anew, so the
                // values show what was written to storage rather than what the running provider
                // holds.
                System.Func<LocalData> nextRun = () => new JsonLocalDataProvider { FilePaths = app.Get<FilePaths>(), FileSystem = app.Get<FileSystem>(), JsonSerializer = app.Get<JsonClassDeserializationWrapper>() }.GetLocalData();
                GameObject screen = OpenSettings(app);
                Slider slider = AddControl<Slider, MusicSliderView>(screen, "MusicSlider");
                slider.onValueChanged.AddListener(slider.GetComponent<MusicSliderView>().HandleSliderChanged);
                Toggle notifications = AddControl<Toggle, NotificationsToggleView>(screen, "NotificationsToggle");
                notifications.onValueChanged.AddListener(notifications.GetComponent<NotificationsToggleView>().HandleToggleChanged);
                Button privacy = AddControl<Button, ViewLegalUrlButtonView>(screen, "PrivacyButton");
                privacy.GetComponent<ViewLegalUrlButtonView>().DocType = LegalUrlBuilder.LegalWebDoc.Privacy;
                privacy.onClick.AddListener(privacy.GetComponent<ViewLegalUrlButtonView>().HandleButtonPress);
                Button optOut = AddControl<Button, SetUsageSharingButtonView>(screen, "DoNotShareButton");
                optOut.onClick.AddListener(optOut.GetComponent<SetUsageSharingButtonView>().HandleButtonPress);
                // One frame lets the views load the stored settings: music volume 1 and
                // notifications on.
                EngineLoop.RunFrame();
                Assert.Equal((1f, true), (slider.value, notifications.isOn));

                slider.value = 0.25f;
                notifications.isOn = false;

                Assert.Equal(0.25f, MixManager.GetInstance().MusicVolume);
                // The new values already reach the mixer and storage without any further frame.
                Assert.Equal((0.25f, false), (nextRun().MusicVolume, nextRun().SendNotifications));
                string opened = null;
                // Only a message starting with "Application.OpenURL: " updates opened, and
                // Substring(21) strips exactly that 21-character prefix. Every other message
                // leaves opened as it was.
                UnityEngine.Application.LogCallback log = (text, stack, type) => opened = text.StartsWith("Application.OpenURL: ") ? text.Substring(21) : opened;
                UnityEngine.Application.logMessageReceived += log;
                Assert.True(app.Give("PrivacyButton"));
                // The handler is detached right after the press, so later log lines cannot
                // overwrite the captured URL.
                UnityEngine.Application.logMessageReceived -= log;
                Assert.Equal("http://legal-docs.example/legalapp/WEBPRIVACY/US/en/PC/", opened);

                // Opting out closes the overlay back to the landing screen, stores sharing as off,
                // and disables tracking. Nothing is delivered to telemetry, while the client stays
                // initialized.
                Assert.True(app.Give("DoNotShareButton"));

                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen().Name == "LandingScreen"));
                Assert.False(nextRun().EnableUsageSharing);
                Assert.False(NimbleBridge_Tracking.GetComponent().Enabled);
                Assert.Empty(TelemetryTests.Delivered(app));
                Assert.True(app.Get<CopernicusClient>().IsInitialized());
            }
        }
    }
}
