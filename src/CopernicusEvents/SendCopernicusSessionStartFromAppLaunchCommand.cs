/*
 * Starts a session at app launch. It generates a new session ID, then dispatches a Standard
 * session-start event whose LoadTime is real time since startup in milliseconds.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusSessionStartFromAppLaunchCommand : TimedCommand
    {
        [Inject]
        public SendCopernicusSessionStartEventSignal SendCopernicusSessionStartEventSignal { private get; set; }

        [Inject]
        public SessionInfoProvider SessionInfoProvider { private get; set; }
        
        [Inject]
        public TimeProvider TimeProvider { private get; set; }

        protected override void OnExecute()
        {
            SessionInfoProvider.GenerateNewSessionID();

            var sessionStartEvent = new CopernicusSessionStartEvent();
            sessionStartEvent.LaunchType = CopernicusSessionStartLaunchType.Standard;
            // 4.25 s since startup becomes 4250, and the int cast drops any fraction of a
            // millisecond.
            sessionStartEvent.LoadTime = (int)(TimeProvider.GetRealTimeSinceStartup() * 1000f);
            SendCopernicusSessionStartEventSignal.Dispatch(sessionStartEvent);
        }
    }
}
