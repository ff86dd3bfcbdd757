/*
 * Reads the country, language and script codes of the current Android activity's first locale
 * through Unity's Java bridge. Each public getter passes one java.util.Locale method name to
 * CallLocale, which takes UnityPlayer.currentActivity and follows getResources, getConfiguration,
 * getLocales and get(0) to that locale. When there is no current activity, or the Java method
 * returns null, the result is an empty string rather than null.
 */
using UnityEngine;

namespace BravoNor.Application
{
    /// <summary>
    /// Reads the first locale of the activity's configuration.
    /// </summary>
    public class AndroidPlatformBridge : NativePlatformBridge
    {
        public string GetRawCountryCode()
        {
            return CallLocale("getCountry");
        }

        public string GetRawLanguageCode()
        {
            return CallLocale("getLanguage");
        }

        public string GetRawLanguageScriptCode()
        {
            return CallLocale("getScript");
        }

        private string CallLocale(string methodName)
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (currentActivity == null)
                {
                    return string.Empty;
                }
                AndroidJavaObject locale = currentActivity.Call<AndroidJavaObject>("getResources")
                    .Call<AndroidJavaObject>("getConfiguration")
                    .Call<AndroidJavaObject>("getLocales")
                    .Call<AndroidJavaObject>("get", 0);
                return locale.Call<string>(methodName) ?? string.Empty;
            }
        }
    }
}
