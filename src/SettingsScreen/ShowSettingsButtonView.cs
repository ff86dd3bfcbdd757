/*
 * Opens the settings screen as a faded overlay with the top HUD hidden, and defines a loadable
 * screen that can open straight to help. A press records whether the landing screen is on top,
 * configures the injected SettingsLoadableScreen and disables the button until
 * ScreenIsVisibleSignal fires. While the button is disabled its image rect is removed from the
 * input notifier's exclusion zones; it is added back when the button is enabled again.
 */
namespace BravoNor.SettingsScreen
{
    using Application;
    using Common;
    using Game;
    using strange.extensions.mediation.impl;
    using strange.extensions.signal.impl;
    using UI;

    public class SettingsLoadableScreen : PrefabListLoadableScreen
    {
        public SettingsTab InitialTab;
        
        protected override void PrefabInstantiated(string prefabPath, UnityEngine.GameObject instantiatedObject)
        {
            var settingsScreenView = instantiatedObject.GetComponent<SettingsScreenView>();
            // Only an instance that has a SettingsScreenView reacts, and only the Help tab needs a
            // call here.
            if (settingsScreenView != null && InitialTab == SettingsTab.Help)
            {
                settingsScreenView.OnHelpButtonTapped();
            }
        }
    }
    
    public class ShowSettingsButtonView : View
    {
        public string PrefabLocation;
        private bool InteractionDisabled;
        /// <summary>
        /// Defaults to Settings, so the help shortcut fires only after
        /// SetInitialTab(SettingsTab.Help) has been called.
        /// </summary>
        private SettingsTab InitialTab = SettingsTab.Settings;

        [Inject] 
        public ScreenLoader ScreenLoader { get; set; }
        
        [Inject] 
        public SettingsLoadableScreen SettingsLoadableScreen { get; set; }
       
        [Inject]
        public ScreenIsVisibleSignal ScreenIsVisibleSignal { get; set; }
        
        [Inject]
        public GameConfigUtils GameConfigUtils { get; set; }
        
        [Inject]
        public SettingsScreenModel SettingsScreenModel { get; set; }
        
        [Inject]
        public InputNotifier InputNotifier { get; set; }

        protected override void Start()
        {
            base.Start();
            ScreenIsVisibleSignal.AddListener(HandleIsVisible);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ScreenIsVisibleSignal.RemoveListener(HandleIsVisible);
        }

        public void HandleButtonPress()
        {
            if (InteractionDisabled)
            {
                return;
            }

            // SettingsTabViewMediator reads this flag: identity settings are offered only when
            // settings open over the screen named LandingScreen.
            SettingsScreenModel.ShowIdentitySettingsButton = ScreenLoader.GetTopScreen().Name == "LandingScreen";
            LoadScreen();
            SetInteractionDisabled(true);
        }

        private void LoadScreen()
        {
            // This view keeps the same injected screen object across presses, so the list is
            // cleared first; otherwise paths would pile up with each press.
            SettingsLoadableScreen.PrefabPaths.Clear();
            SettingsLoadableScreen.PrefabPaths.Add(PrefabLocation);
            SettingsLoadableScreen.Name = "SettingsScreen";
            SettingsLoadableScreen.ScreenConfig = new ScreenConfig
            {
                HudConfig = BravoNor.UI.TopHudConfig.HiddenConfig,
                UseFade = true
            };
            SettingsLoadableScreen.InitialTab = InitialTab;
            // Passing the signal itself means the screen's visibility dispatch reaches
            // HandleIsVisible directly.
            SettingsLoadableScreen.OnVisibleSignal = ScreenIsVisibleSignal;
            ScreenLoader.OverlayScreenAsync(SettingsLoadableScreen);
        }

        private void HandleIsVisible()
        {
            SetInteractionDisabled(false);
        }

        public void SetInteractionDisabled(bool disable)
        {
            InteractionDisabled = disable;
            if (disable)
            {
                InputNotifier.RemoveExclusionZone(GetComponent<UnityEngine.UI.Image>().rectTransform);
            }
            else
            {
                InputNotifier.AddExclusionZone(GetComponent<UnityEngine.UI.Image>().rectTransform);
            }
        }

        /// <summary>
        /// Takes effect only for the next press, because LoadScreen copies the value into the
        /// loadable screen.
        /// </summary>
        public void SetInitialTab(SettingsTab initialTab)
        {
            InitialTab = initialTab;
        }

        public bool GetCanConcede()
        {
            return GameConfigUtils.CanConcede();
        }
    }
}
