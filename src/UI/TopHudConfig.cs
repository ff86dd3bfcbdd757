using BravoNor.SettingsScreen;

namespace BravoNor.UI
{
    /// <summary>
    /// Describes which top bar parts show and whether they respond to input.
    /// </summary>
    public class TopHudConfig
    {
        public bool ShowChatIcon;
        public bool ShowQuestsMarker;
        public bool ShowGemCount;
        public bool ShowSilverCount;
        public bool ShowSettingsButton;
        public SettingsTab InitialSettingsTab;

        public bool DisallowInteraction;

        /// <summary>
        /// HiddenConfig and VisibleConfig are shared, changeable static objects; clone them with
        /// CloneHudConfig before changing values.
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
}
