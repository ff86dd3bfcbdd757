using strange.extensions.context.impl;
using UnityEngine;

namespace BravoNor.Application
{
    /// <summary>
    /// The context view on the scene object "ApplicationRoot": creates the app context and passes
    /// the engine's focus, pause and quit messages on as signals.
    /// </summary>
    public class AppContextView : ContextView
    {
        private float LostFocusTime = -1f;

        private void Awake()
        {
            context = new AppContext(this);
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            if (hasFocus)
            {
                float away = LostFocusTime < 0f ? 0f : Time.realtimeSinceStartup - LostFocusTime;
                ((AppContext)context).injectionBinder.GetInstance<AppGainedFocusSignal>().Dispatch(away);
            }
            else
            {
                LostFocusTime = Time.realtimeSinceStartup;
                ((AppContext)context).injectionBinder.GetInstance<AppLostFocusSignal>().Dispatch();
            }
        }

        private void OnApplicationPause(bool paused)
        {
            ((AppContext)context).injectionBinder.GetInstance<AppPauseStatusChangedSignal>().Dispatch(paused);
        }

        private void OnApplicationQuit()
        {
            ((AppContext)context).injectionBinder.GetInstance<AppQuitSignal>().Dispatch();
        }
    }
}
