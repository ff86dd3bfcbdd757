/*
 * When the app regains focus, starts a new session only if it was away at least
 * MinElapsedTimeForNewSession seconds. It then generates a new session ID and dispatches a
 * Foreground session-start event with zero load time.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusSessionStartFromAppFocusCommand : HeroesCommand
    {
        /// <summary>
        /// Static and writable, so a change affects every later run. With the default, 120 s away
        /// is ignored, while 300 s or more starts a new session.
        /// </summary>
        public static float MinElapsedTimeForNewSession = 300.0f; // 5 minutes
        
        [Inject]
        public SendCopernicusSessionStartEventSignal SendCopernicusSessionStartEventSignal { private get; set; }
        
        [Inject]
        public SessionInfoProvider SessionInfoProvider { private get; set; }

        [Inject]
        public float TimeSinceLostFocus { private get; set; }

        public override void Execute()
        {
            if (TimeSinceLostFocus < MinElapsedTimeForNewSession)
            {
                return;
            }
            
            // The new session ID is generated before the dispatch, so it is already in place when
            // the session-start event is handled.
            SessionInfoProvider.GenerateNewSessionID();

            var sessionStartEvent = new CopernicusSessionStartEvent();
            sessionStartEvent.LaunchType = CopernicusSessionStartLaunchType.Foreground;
            sessionStartEvent.LoadTime = 0;
            SendCopernicusSessionStartEventSignal.Dispatch(sessionStartEvent);
        }
    }
}
