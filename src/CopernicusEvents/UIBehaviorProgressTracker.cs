/*
 * Measures how long a UI flow stays engaged and reports it as a UIBehavior event, using a
 * persisted record to carry banked time across app restarts. StartTracking opens a fresh record
 * with entry source and type. Focus loss banks stopwatch time into the record and writes it, focus
 * gain restarts the stopwatch, and CompleteEvent reports banked plus running time. Initialize must
 * run first: it resends any banked time left from an earlier run, then starts a clean record.
 */
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorProgressTracker
    {
        [Inject]
        public Stopwatch Stopwatch { private get; set; }

        [Inject]
        public UIBehaviorProgressPersister UIBehaviorProgressPersister { private get; set; }

        [Inject]
        public ReportUIBehaviorTelemetrySignal ReportUIBehaviorTelemetrySignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Current record: entry source and type stored as ints, plus banked milliseconds.
        /// </summary>
        private UIBehaviorProgressPersistence UIBehaviorPersistence;
        /// <summary>
        /// This flag is not persisted, so the time restored on a fresh instance is reported from the
        /// stored record alone.
        /// </summary>
        private bool IsTracking = false;

        public void Initialize()
        {
            UIBehaviorPersistence = UIBehaviorProgressPersister.LoadOrCreate();

            // An event is resent only if more than 0 ms is recorded and the type is not InvalidType
            // (no type recorded).
            if (HasPendingDataToReport() && UIBehaviorPersistence.UIBehaviorType != (int)UIBehaviorType.InvalidType)
            {
                // The resend has a null subtype and carries only the banked time, because
                // stopwatch time from the earlier run is not kept.
                SendCopernicusEvent((UIBehaviorEntrySource)UIBehaviorPersistence.UIBehaviorEntrySource,
                    (UIBehaviorType)UIBehaviorPersistence.UIBehaviorType,
                    null,
                    UIBehaviorPersistence.TimeSpentSoFarOnCurrentEvent);
                IsTracking = false;
            }

            ResetProgress();
        }

        private void ResetProgress()
        {
            UIBehaviorPersistence = new UIBehaviorProgressPersistence();

            // The stopwatch is snapshotted with the new record, so later elapsed readings count
            // from here.
            Stopwatch.SnapshotTime();

            // The empty record is written at once, so the next Initialize cannot resend an old
            // one.
            UIBehaviorProgressPersister.Write(UIBehaviorPersistence);
        }

        public void HandleFocusLost()
        {
            if (!HasUIBehaviorProgressData() || !IsTracking)
            {
                return;
            }

            // Example: 3.2 s after the last snapshot, focus loss adds 3200 to the banked total and
            // writes it.
            StoreCurrentProgress();
        }

        public void HandleFocusGained()
        {
            if (!IsTracking)
            {
                return;
            }

            // Restarting here keeps background time out of the total. After 1.5 s more,
            // CompleteEvent reports 1500 + 3200 = 4700 ms.
            Stopwatch.SnapshotTime();
        }

        public void HandleClosedStore()
        {
            if (IsTracking)
            {
                CompleteEvent("CloseButtonPressed", true);
            }
        }

        public void StartTracking(UIBehaviorEntrySource entrySource, UIBehaviorType type)
        {
            ResetProgress();

            // Source and type are set in memory only and reach disk on the next focus loss.
            UIBehaviorPersistence.UIBehaviorEntrySource = (int)entrySource;
            UIBehaviorPersistence.UIBehaviorType = (int)type;
            IsTracking = true;
        }

        public virtual void CompleteEvent(string subtype, bool resetTracker)
        {
            if(UIBehaviorPersistence != null)
            {
                // Stopwatch seconds are converted to milliseconds and truncated, then the banked
                // total is added.
                int totalTimeEngagedSoFar = (int)(Stopwatch.GetElapsedTime() * 1000) + UIBehaviorPersistence.TimeSpentSoFarOnCurrentEvent;

                SendCopernicusEvent((UIBehaviorEntrySource)UIBehaviorPersistence.UIBehaviorEntrySource,
                    (UIBehaviorType)UIBehaviorPersistence.UIBehaviorType,
                    subtype,
                    totalTimeEngagedSoFar);
            }

            else
            {
                ChannelLogger.LogError("METRICS", "UIBehaviorPersistence is null, which should never happen.");
            }
            

            // With resetTracker false, the event is sent and the record, stopwatch and tracking
            // flag stay as they are.
            if (resetTracker)
            {
                ResetProgress();
                IsTracking = false;
            }
        }

        private bool HasUIBehaviorProgressData()
        {
            return UIBehaviorPersistence != null;
        }

        private void StoreCurrentProgress()
        {
            // Nothing is snapshotted here; HandleFocusGained does that when focus returns.
            UIBehaviorPersistence.TimeSpentSoFarOnCurrentEvent += (int)(Stopwatch.GetElapsedTime() * 1000);
            UIBehaviorProgressPersister.Write(UIBehaviorPersistence);
        }

        private void SendCopernicusEvent(UIBehaviorEntrySource entrySource, UIBehaviorType type, string subtype, int timeEngaged)
        {
            var copernicusUiBehaviorEvent = new CopernicusUIBehaviorEvent
            {
                EntrySource = entrySource,
                Type = type,
                Subtype = subtype,
                TimeEngaged = timeEngaged
            };

            ReportUIBehaviorTelemetrySignal.Dispatch(copernicusUiBehaviorEvent);
        }

        private bool HasPendingDataToReport()
        {
            return UIBehaviorPersistence.TimeSpentSoFarOnCurrentEvent > 0;
        }

    }
}
