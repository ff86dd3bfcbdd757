// Stand-in for the AntFarm module's loggers: AntFarmExtensions.AntFarmLog and the IxlaRiaLog it writes sign-in traces with; both write to the engine's log.
using UnityEngine;

namespace AntFarmExtensions
{
    public static class AntFarmLog
    {
        public static void Log(string message)
        {
            Debug.Log("[AntFarm] " + message);
        }
    }
}

public static class IxlaRiaLog
{
    public static void Log(string message)
    {
        Debug.Log("[IxlaRia] " + message);
    }

    public static void LogWarning(string message)
    {
        Debug.LogWarning("[IxlaRia] " + message);
    }

    public static void LogError(string message)
    {
        Debug.LogError("[IxlaRia] " + message);
    }
}
