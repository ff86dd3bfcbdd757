/*
 * Builds and sends a "Quests" metric describing one quest event. It starts from the client's base
 * payload passed through ExceptKeys with the listed keys, then writes the quest's id, texts,
 * rewards, time and event type.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusQuestEventCommand : HeroesCommand
    {
        [Inject]
        public CopernicusQuestEvent CopernicusQuestEvent { private get; set; }

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        public override void Execute()
        {
            string[] keys =
            {
                "FUEComplete",
                "Country",
                "EntrySource",
                "FunnelNumber",
                "LifetimeGames",
                "TestID",
                "TransactionCount",
                "HardwareVersion",
                "OSVersion",
                "Connected"
            };

            // Indexer assignments below replace any entry with the same key, so these fields come
            // from the quest event whatever the base payload held.
            Hashtable payload = CopernicusClient.GetBasePayload().ExceptKeys(keys);

            // Gotta make this blank because at this point in the FUE we don't know what this should be
            payload["FBID"] = string.Empty;

            payload["QuestID"] = CopernicusQuestEvent.QuestID;
            payload["QuestName"] = CopernicusQuestEvent.QuestName;
            payload["QuestDescription"] = CopernicusQuestEvent.QuestDescription;
            payload["RewardType"] = CopernicusQuestEvent.RewardType;
            // RewardAmount carries the gem amount, while the silver and spark rewards each get
            // their own key.
            payload["RewardAmount"] = CopernicusQuestEvent.GemRewardGemAmount;
            payload["TimeToComplete"] = CopernicusQuestEvent.TimeToComplete;
            payload["EventType"] = CopernicusQuestEvent.EventType;
            payload["SilverRewardAmount"] = CopernicusQuestEvent.SilverRewardAmount;
            payload["SparkRewardAmount"] = CopernicusQuestEvent.SparkRewardAmount;

            CopernicusClient.SendMetric("Quests", payload);
        }
    }
}
