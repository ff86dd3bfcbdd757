namespace BravoNor.Utilities
{
    /// <summary>
    /// The editor runs on mains power: a full battery that is charging.
    /// </summary>
    public class EditorBatteryLevelMonitor : IBatteryLevelMonitor
    {
        public float CurrentBatteryLevel
        {
            get { return 1f; }
        }

        public bool IsCharging
        {
            get { return true; }
        }
    }
}
