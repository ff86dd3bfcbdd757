/*
 * Holds whether the identity settings button should be shown.
 */
namespace BravoNor.SettingsScreen
{
    public class SettingsScreenModel
    {
        public bool ShowIdentitySettingsButton;
    }
}
