/*
 * Exposes the current battery level as a float, and whether the device is charging.
 */
namespace BravoNor.Utilities
{
    public interface IBatteryLevelMonitor
    {
        float CurrentBatteryLevel { get; }
        bool IsCharging { get; }
    }
}
