using BravoNor.Application;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Sends the app's activity to the back, as the home button would; the app keeps running.
    /// </summary>
    public class MinimizeAndroidAppCommand : HeroesCommand
    {
        public override void Execute()
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (currentActivity != null)
                {
                    currentActivity.Call<bool>("moveTaskToBack", true);
                }
            }
        }
    }
}
