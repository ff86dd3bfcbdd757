/*
 * Reads the engine's unscaled game time and its real time since startup for the time provider.
 */
using UnityEngine;

namespace BravoNor.Common
{
    public class UnityTimeProvider : TimeProvider
    {
        public float GetUnscaledTime()
        {
            return Time.unscaledTime;
        }

        public float GetRealTimeSinceStartup()
        {
            return Time.realtimeSinceStartup;
        }
    }
}
