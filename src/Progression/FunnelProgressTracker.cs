using BravoNor.CopernicusEvents;
using BravoNor.Utilities;

namespace BravoNor.Progression
{
    /// <summary>
    /// Reports each first-time-user funnel step once, in order, with the milliseconds spent on it.
    /// The progress is read from and written to the stored record on every call, as the quest
    /// funnel steps share it; time away from the app is not counted.
    /// </summary>
    public class FunnelProgressTracker
    {
        [Inject]
        public Stopwatch Stopwatch { private get; set; }

        [Inject]
        public FunnelProgressPersister FunnelProgressPersister { private get; set; }

        [Inject]
        public SendCopernicusFunnelEventSignal SendCopernicusFunnelEventSignal { private get; set; }

        /// <summary>
        /// A step at or below the last one reported is ignored.
        /// </summary>
        public void CompleteEvent(CopernicusFunnelEventsVersionThree funnelEvent, int eventSubtype = 0)
        {
            FunnelPersistence persistence = FunnelProgressPersister.LoadOrCreate();
            if ((int)funnelEvent <= persistence.LastCompletedFunnelEvent)
            {
                return;
            }

            var copernicusFunnelEvent = new CopernicusFunnelEvent
            {
                FunnelEvent = funnelEvent,
                TimeToComplete = GetMillisecondsSpentSoFar(persistence),
                EventSubtype = eventSubtype
            };

            // Written before the dispatch, so a failing listener cannot have the step sent twice.
            persistence.LastCompletedFunnelEvent = (int)funnelEvent;
            RestartTiming(persistence);

            SendCopernicusFunnelEventSignal.Dispatch(copernicusFunnelEvent);
        }

        public int GetMillisecondsSpentSoFarOnCurrentEvent()
        {
            return GetMillisecondsSpentSoFar(FunnelProgressPersister.LoadOrCreate());
        }

        public void ResetTimeSpentSoFarOnCurrentEvent()
        {
            RestartTiming(FunnelProgressPersister.LoadOrCreate());
        }

        public void ResetProgress()
        {
            RestartTiming(new FunnelPersistence());
        }

        public void HandleFocusLost()
        {
            FunnelPersistence persistence = FunnelProgressPersister.LoadOrCreate();
            persistence.TimeSpentSoFarOnCurrentEvent = GetMillisecondsSpentSoFar(persistence);
            Stopwatch.SnapshotTime();
            FunnelProgressPersister.Write(persistence);
        }

        public void HandleFocusGained()
        {
            Stopwatch.SnapshotTime();
        }

        private int GetMillisecondsSpentSoFar(FunnelPersistence persistence)
        {
            return persistence.TimeSpentSoFarOnCurrentEvent + (int)(Stopwatch.GetElapsedTime() * 1000);
        }

        private void RestartTiming(FunnelPersistence persistence)
        {
            persistence.TimeSpentSoFarOnCurrentEvent = 0;
            Stopwatch.SnapshotTime();
            FunnelProgressPersister.Write(persistence);
        }
    }
}
