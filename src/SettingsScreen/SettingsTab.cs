/*
 * Default is 0, followed by Settings and Help in declared order.
 */
namespace BravoNor.SettingsScreen
{
    public enum SettingsTab
    {
        Default,
        Settings,
        Help
    }
}
