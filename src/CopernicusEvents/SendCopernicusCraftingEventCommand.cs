/*
 * Sends one row to the Crafting metrics table from the injected crafting event. The base payload
 * is stripped of the listed device and account fields. Then the source, type, card and spark
 * deltas and the spark balance after the event are added under the public column-name constants.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusCraftingEventCommand : HeroesCommand
    {
        public const string CRAFTING_TABLE_NAME = "Crafting";
        public const string SOURCE_COLUMN_NAME = "Source";
        public const string TYPE_COLUMN_NAME = "Type";
        public const string CARD_AMOUNT_COLUMN_NAME = "CardAmount";
        public const string SPARK_AMOUNT_COLUMN_NAME = "SparkAmount";
        public const string CURRENT_SPARK_BALANCE_COLUMN_NAME = "CurrentSparkBalance";

        [Inject]
        public CraftingEvent CraftingEvent { private get; set; }

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        public override void Execute()
        {
            string[] excludedFields = { "FUEComplete",
                                        "Country",
                                        "TransactionCount",
                                        "HardwareVersion",
                                        "OSVersion",
                                        "Connected",
                                        "TestID"
                                        };

            Hashtable eventPayload = CopernicusClient.GetBasePayload().ExceptKeys(excludedFields);
            // These use Add, so a base payload key of the same name that survives the exclusion
            // list makes Add throw. Source is stored as its enum name, while Type is passed as its
            // own value.
            eventPayload.Add(SOURCE_COLUMN_NAME, CraftingEvent.Source.ToString());
            eventPayload.Add(TYPE_COLUMN_NAME, CraftingEvent.Type);
            eventPayload.Add(CARD_AMOUNT_COLUMN_NAME, CraftingEvent.CardDelta);
            eventPayload.Add(SPARK_AMOUNT_COLUMN_NAME, CraftingEvent.SparkDelta);
            eventPayload.Add(CURRENT_SPARK_BALANCE_COLUMN_NAME, CraftingEvent.SparkBalanceAfterEvent);

            CopernicusClient.SendMetric(CRAFTING_TABLE_NAME, eventPayload);
        }
    }
}
