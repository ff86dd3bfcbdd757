/*
 * Implements IBatteryLevelMonitor by calling a Java helper through Unity's Android bridge on every
 * property read; nothing is cached, so each read creates fresh Java objects. Both queries fetch
 * the current activity from UnityPlayer, pass it to the helper, log the result on the METRICS
 * channel and return it.
 */
using UnityEngine;
using BravoNor.Engine;

namespace BravoNor.Utilities {
  public class AndroidBatteryLevelMonitor : IBatteryLevelMonitor {
    private readonly ChannelLogger ChannelLogger;

    public AndroidBatteryLevelMonitor(ChannelLogger channelLogger) {
      this.ChannelLogger = channelLogger;
    }

    public float CurrentBatteryLevel {
      get {
        return this.GetCurrentBatteryLevel();
      }
    }

    public bool IsCharging {
      get {
        return this.IsBatteryCharging();
      }
    }

    private float GetCurrentBatteryLevel() {
      // The using blocks dispose the three Java references in reverse order once the value has
      // been returned.
      using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
      using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
      using (AndroidJavaObject batteryMonitor = new AndroidJavaObject("com.ea.pvzheroes.AndroidBatteryMonitor")) {
        {
          var batteryLevel = batteryMonitor.Call<float>("GetBatteryLevel", currentActivity);
          this.ChannelLogger.LogDebug("METRICS", "Current Android battery level is: " + batteryLevel);
          return batteryLevel;
        }
      }
    }

    private bool IsBatteryCharging() {
      using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
      using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
      using (AndroidJavaObject batteryMonitor = new AndroidJavaObject("com.ea.pvzheroes.AndroidBatteryMonitor")) {
        {
          var isCharging = batteryMonitor.Call<bool>("IsBatteryCharging", currentActivity);
          // Example: true logs "Android battery is charging.", false logs "Android battery is NOT
          // charging.".
          this.ChannelLogger.LogDebug("METRICS", string.Format("Android battery is{0}charging.", (isCharging ? " " : " NOT ")));
          return isCharging;
        }
      }
    }
  }
}
