/*
 * Writes transition start and finish rows to the Transition table. Both methods start from the
 * base payload minus the listed keys and set the same six fields with the indexer, nulling the
 * fields that do not apply. Start and finish rows therefore share one column set and are paired by
 * TransitionID.
 */
using System.Collections;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorTransitionTrackerReporter : UIBehaviorTransitionTrackerReporterInterface
    {
        public const string TRANSITION_TABLE_NAME = "Transition";
        public const string TRANSITIONID_FIELD_NAME = "TransitionID";
        public const string EVENT_FIELD_NAME = "Event";
        public const string STARTINGSCREEN_FIELD_NAME = "StartingScreen";
        public const string ENDINGSCREEN_FIELD_NAME = "EndingScreen";
        /// <summary>
        /// Additional info is stored under the column named Type.
        /// </summary>
        public const string ADDITIONALINFO_FIELD_NAME = "Type";
        public const string DURATION_FIELD_NAME = "Duration";
        public const string START_EVENT_VALUE = "Start";
        public const string FINISH_EVENT_VALUE = "Finish";
        /// <summary>
        /// These base-payload keys are removed from both start and finish rows.
        /// </summary>
        private readonly string[] FieldsToExclude = { "FUEComplete", "EventType", "TransactionCount", "HardwareVersion", "OSVersion", "Connected" };

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        public void ReportStartTransitionToCopernicus(string transitionId, UIBehaviorTransitionTrackerScreen fromScreen, string additionalInfo)
        {
            // Null additional info appears as <null> only in the log. The row itself gets the
            // null.
            ChannelLogger.LogDebug("METRICS", $"Reporting START Transition: ID {transitionId} from {fromScreen} with additional info {additionalInfo ?? "<null>"}");
            Hashtable sessionStartPayload = CopernicusClient.GetBasePayload().ExceptKeys(FieldsToExclude);
            sessionStartPayload[TRANSITIONID_FIELD_NAME] = transitionId;
            sessionStartPayload[EVENT_FIELD_NAME] = START_EVENT_VALUE;
            sessionStartPayload[STARTINGSCREEN_FIELD_NAME] = fromScreen.ToString();
            // A start row has null ending screen and duration.
            sessionStartPayload[ENDINGSCREEN_FIELD_NAME] = null;
            sessionStartPayload[ADDITIONALINFO_FIELD_NAME] = additionalInfo;
            sessionStartPayload[DURATION_FIELD_NAME] = null;
            CopernicusClient.SendMetric(TRANSITION_TABLE_NAME, sessionStartPayload);
        }

        public void ReportEndTransitionToCopernicus(string transitionId, UIBehaviorTransitionTrackerScreen toScreen, string additionalInfo, float duration)
        {
            ChannelLogger.LogDebug("METRICS", $"Reporting END Transition: ID {transitionId} to {toScreen} with additional info {additionalInfo ?? "<null>"} and duration {duration}");
            Hashtable sessionStartPayload = CopernicusClient.GetBasePayload().ExceptKeys(FieldsToExclude);
            sessionStartPayload[TRANSITIONID_FIELD_NAME] = transitionId;
            sessionStartPayload[EVENT_FIELD_NAME] = FINISH_EVENT_VALUE;
            // A finish row has a null starting screen.
            sessionStartPayload[STARTINGSCREEN_FIELD_NAME] = null;
            sessionStartPayload[ENDINGSCREEN_FIELD_NAME] = toScreen.ToString();
            sessionStartPayload[ADDITIONALINFO_FIELD_NAME] = additionalInfo;
            // Duration is the float passed in, which UIBehaviorTransitionTracker computes in
            // unscaled seconds.
            sessionStartPayload[DURATION_FIELD_NAME] = duration;
            CopernicusClient.SendMetric(TRANSITION_TABLE_NAME, sessionStartPayload);
        }
    }
}
