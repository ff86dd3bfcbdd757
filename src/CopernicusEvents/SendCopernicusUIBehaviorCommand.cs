/*
 * Sends one UIBehavior row from the injected event. The row is the base payload without device,
 * lifetime and test keys, plus entry source, type, time engaged, subtype and an empty FBID.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusUIBehaviorCommand : HeroesCommand
    {
        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }
        [Inject]
        public CopernicusUIBehaviorEvent CopernicusUIBehaviorEvent { private get; set; }

        public override void Execute()
        {
            string[] excludeFields = {"FUEComplete", "Country", "LifetimeGames", "TestID", "TransactionCount", 
                "HardwareVersion", "OSVersion", "Connected"};

            Hashtable payload = CopernicusClient.GetBasePayload().ExceptKeys(excludeFields);
            
            // Entry source and type are sent as enum names, not numbers.
            payload["EntrySource"] = CopernicusUIBehaviorEvent.EntrySource.ToString();
            payload["Type"] = CopernicusUIBehaviorEvent.Type.ToString();
            payload["TimeEngaged"] = CopernicusUIBehaviorEvent.TimeEngaged;
            // Subtype is written as given, even null. The indexer still creates the key in that
            // case.
            payload["Subtype"] = CopernicusUIBehaviorEvent.Subtype;
            payload["FBID"] = string.Empty;

            CopernicusClient.SendMetric("UIBehavior", payload);
        }
    }
}
