/*
 * Sends a "Funnel" metric for a quest event. It takes the client's base payload after ExceptKeys
 * with the listed keys, then adds funnel fields from the injected event, the time the progress
 * tracker has measured and the age value. It sends the metric and then resets the tracker's timer,
 * so the sent time covers the finished event and the next event is timed from zero.
 */
using BravoNor.AgeGate;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Progression;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusFuQuestEventCommand : HeroesCommand
    {
        [Inject]
        public CopernicusFuQuestEvent CopernicusFuQuestEvent { private get; set; }

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        [Inject]
        public AgeValidationService AgeValidationService { private get; set; }

        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        public override void Execute()
        {
            // EventType is in this list yet is assigned again below, so the sent EventType comes
            // from the quest event.
            string[] keys = {"FUEComplete", "EventType", "TransactionCount", "HardwareVersion", "OSVersion", "Connected"};
            var payload = CopernicusClient.GetBasePayload().ExceptKeys(keys);
            payload["FunnelVersion"] = 3;
            payload["EventNumber"] = CopernicusFuQuestEvent.FunnelNumber;
            payload["EventName"] = CopernicusFuQuestEvent.QuestID;
            payload["EventType"] = CopernicusFuQuestEvent.EventType;
            payload["TimeToComplete"] = FunnelProgressTracker.GetMillisecondsSpentSoFarOnCurrentEvent();
            payload["ActionTaken"] = false;
            payload["EventSubtype"] = AgeValidationService.GetAge();
            CopernicusClient.SendMetric("Funnel", payload);
            FunnelProgressTracker.ResetTimeSpentSoFarOnCurrentEvent();
        }
    }
}
