/*
 * Describes which top-HUD elements are visible and whether they accept input, and applies that to
 * the HudView. The mediator keeps a current config, set through ApplyTopHudConfigSignal, and an
 * optional override, set and cleared through its own signals. While an override exists, new
 * current configs are stored but not shown. Clearing the override reapplies the stored current
 * config. Whether the silver counter and chat icon show also depends on remaining silver cards,
 * the social kill switch and ProgressionUtility's completion check, all read again on each apply.
 */
using BravoNor.Engine;
using BravoNor.Common;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.Quests;
using BravoNor.Social;
using BravoNor.SettingsScreen;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public class TopHudConfig
    {
        public bool ShowChatIcon;
        public bool ShowQuestsMarker;
        public bool ShowGemCount;
        public bool ShowSilverCount;
        public bool ShowSettingsButton;
        /// <summary>
        /// Neither preset sets this, so both use the enum's default value.
        /// </summary>
        public SettingsTab InitialSettingsTab;

        public bool DisallowInteraction;

        /// <summary>
        /// The two presets are shared static instances. CloneHudConfig copies every field,
        /// including InitialSettingsTab, so a caller can change the copy and leave the preset
        /// alone.
        /// </summary>
        public static TopHudConfig HiddenConfig = new TopHudConfig()
        {
            ShowChatIcon = false,
            ShowGemCount = false,
            ShowSilverCount = false,
            ShowQuestsMarker = false,
            ShowSettingsButton = false,
            DisallowInteraction = false,
        };

        public static TopHudConfig VisibleConfig = new TopHudConfig()
        {
            ShowChatIcon = true, 
            ShowGemCount = true,
            ShowSilverCount = true, 
            ShowQuestsMarker = true,
            ShowSettingsButton = true,
            DisallowInteraction = false
        };

        public static TopHudConfig CloneHudConfig(TopHudConfig config)
        {
            return new TopHudConfig
            {
                ShowChatIcon = config.ShowChatIcon,
                ShowGemCount = config.ShowGemCount,
                ShowSilverCount = config.ShowSilverCount,
                ShowQuestsMarker = config.ShowQuestsMarker,
                ShowSettingsButton = config.ShowSettingsButton,
                DisallowInteraction = config.DisallowInteraction,
                InitialSettingsTab = config.InitialSettingsTab
            };
        }

        public override string ToString()
        {
            return
                string.Format(
                    "TopHudConfig[ DisallowInteraction: {0}, InitialSettingsTab: {1}, ShowChatIcon: {2}, ShowGemCount: {3}, ShowQuestsMarker: {4}, ShowSettingsButton: {5}, ShowSilverCount: {6} ]",
                    DisallowInteraction,
                    InitialSettingsTab,
                    ShowChatIcon,
                    ShowGemCount,
                    ShowQuestsMarker,
                    ShowSettingsButton,
                    ShowSilverCount);
        }
    }

	class HudViewMediator : Mediator
	{
	    /// <summary>
	    /// The HUD starts hidden until a config arrives.
	    /// </summary>
	    private static readonly TopHudConfig DefaultConfig = TopHudConfig.HiddenConfig;
        private TopHudConfig CurrentConfig;
        
        /// <summary>
        /// null means no override is active.
        /// </summary>
        private TopHudConfig OverrideConfig;

		[Inject]
		public HudView View { private get; set; }
        [Inject]
        public ApplyTopHudConfigSignal ApplyTopHudConfigSignal { private get; set; }
		[Inject]
        public AutoGUISoundEventGenerator AutoGUISoundEventGenerator { private get; set; }
        [Inject]
        public SilverCardsInfoProvider SilverCardsInfoProvider { private get; set; }
		[Inject]
		public SocialService SocialService { private get; set; }
	    [Inject]
	    public OverrideTopHudConfigSignal OverrideTopHudConfigSignal { private get; set; }
	    [Inject]
	    public RemoveOverrideTopHudConfigSignal RemoveOverrideTopHudConfigSignal { private get; set; }
	    [Inject]
	    public ChannelLogger Logger { private get; set; }
        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }
	    [Inject]
	    public DisableChatIconSignal DisableChatIconSignal { private get; set; }
	    [Inject]
	    public TopHudProvider TopHudProvider { private get; set; }
		public override void OnRegister ()
		{
		    this.ApplyTopHudConfigSignal.AddListener(ApplyCurrentConfig);
		    this.OverrideTopHudConfigSignal.AddListener(SetOverrideConfig);
		    this.RemoveOverrideTopHudConfigSignal.AddListener(RemoveOverrideConfig);
		    TopHudProvider.SetTopHud(View);

            // Applying the hidden preset at registration also sets CurrentConfig, so
            // RemoveOverrideConfig always has a config to reapply.
            ApplyCurrentConfig(DefaultConfig);
            // true also finds buttons that the hidden preset just deactivated.
            var buttons = this.gameObject.GetComponentsInChildren<Button>(true);
            AutoGUISoundEventGenerator.AddHandlersForButtons(buttons, this.gameObject.name);
		}

		public override void OnRemove()
		{
		    this.ApplyTopHudConfigSignal.RemoveListener(ApplyCurrentConfig);
		    this.OverrideTopHudConfigSignal.RemoveListener(SetOverrideConfig);
		    this.RemoveOverrideTopHudConfigSignal.RemoveListener(RemoveOverrideConfig);
	    }
	    
        private void ApplyCurrentConfig(TopHudConfig config)
        {
            CurrentConfig = config;

            // While an override is active, the new config is only stored and is shown once the
            // override is removed.
            if (OverrideConfig == null)
            {
                ApplyConfig(CurrentConfig);
            }
        }

	    private void ApplyConfig(TopHudConfig config)
	    {
	        // Skips the view update; the config is still recorded in CurrentConfig or
	        // OverrideConfig.
	        if (View.IsQuitting)
	        {
	            Logger.LogError("RESOURCE_LOADING", "Applying config during app quitting");
	            return;
	        }
	        
	        // Silver shows only when the config asks for it and at least one silver card remains.
	        // The count is read only here, so changes to it appear on the next apply.
	        bool showSilver = config.ShowSilverCount && SilverCardsInfoProvider.GetSilverCardsRemainingCount() > 0;
	
	        DetermineChatIconStatus(config);
	        
	        View.GemCounterView.gameObject.SetActive(config.ShowGemCount);
            View.SilverCounterView.gameObject.SetActive(showSilver);
            View.QuestButtonView.gameObject.SetActive(config.ShowQuestsMarker);
            View.SettingsButton.gameObject.SetActive(config.ShowSettingsButton);
	
	        View.GemCounterView.SetInteractionDisabled(config.DisallowInteraction);
	        // This setter takes an "interactive" flag, so the value is negated, unlike the other
	        // setters.
	        View.SilverCounterView.SetStoreButtonInteractive(!config.DisallowInteraction);
	        View.QuestButtonView.SetInteractionDisabled(config.DisallowInteraction);
	        View.SettingsButton.SetInteractionDisabled(config.DisallowInteraction);
		    // Chat interaction is also disabled while the social kill switch is on.
		    View.ChatIconView.SetInteractionDisabled(config.DisallowInteraction || SocialService.IsKillSwitched());
            View.SettingsButton.SetInitialTab(config.InitialSettingsTab);
	    }
	    
	    private void SetOverrideConfig(TopHudConfig config)
	    {
	        OverrideConfig = config;
	        // Applies immediately. A new override replaces the old one, and one removal clears it.
	        ApplyConfig(OverrideConfig);
	    }
	    
	    private void RemoveOverrideConfig()
	    {
	        OverrideConfig = null;
	        ApplyConfig(CurrentConfig);
	    }

        private void DetermineChatIconStatus(TopHudConfig config)
	    {
	        // Check both the config and the "killswitch"
	        bool enabled = ShouldChatIconBeEnabled(config);	
	        // DisableChatIconSignal is dispatched on every apply that leaves the icon hidden, not
	        // only on the first.
	        View.ChatIconView.gameObject.SetActive(enabled);
	        if (enabled)
	            return;
	
	        DisableChatIconSignal.Dispatch();
	    }
	    
	    private bool ShouldChatIconBeEnabled(TopHudConfig config)
	    {
	        // The icon shows only when all three conditions hold.
	        return config.ShowChatIcon && !SocialService.IsKillSwitched() && ProgressionUtility.HasCompletedPlantFtue();
	    }
	}
}
