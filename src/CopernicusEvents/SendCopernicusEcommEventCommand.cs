/*
 * Sends one Ecomm metrics row built from the injected purchase event on top of the client's base
 * payload, after dropping a fixed set of device and account fields. Fields are written with the
 * indexer, so any remaining base payload key of the same name is replaced by the event's value.
 */
using BravoNor.Application;
using System.Collections;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusEcommEventCommand : HeroesCommand
    {
        [Inject]
        public CopernicusEcommEvent CopernicusEcommEvent { private get; set; }

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        public override void Execute()
        {
            string[] excludedFields = { "FUEComplete",
                                        "Country",
                                        "TransactionCount",
                                        "HardwareVersion",
                                        "OSVersion",
                                        "Connected"
                                        };

            Hashtable eventPayload = CopernicusClient.GetBasePayload().ExceptKeys(excludedFields);
            // LifetimeGames is set explicitly here, overriding any base value of that name, while
            // the app-quit command excludes it instead.
            eventPayload["LifetimeGames"] = CopernicusEcommEvent.LifetimeGames;
            eventPayload["PvP_Elo"] = CopernicusEcommEvent.PvPElo;
            eventPayload["PvE_Elo"] = CopernicusEcommEvent.PvEElo;
            eventPayload["SKU"] = CopernicusEcommEvent.Sku;
            eventPayload["Type"] = CopernicusEcommEvent.Type;
            eventPayload["DollarAmount"] = CopernicusEcommEvent.DollarAmount;
            eventPayload["TransactionID"] = CopernicusEcommEvent.TransactionID;
            eventPayload["TransactionResult"] = CopernicusEcommEvent.TransactionResult;
            // The column name WherePurchased differs from the event property WherePurchasedFrom.
            eventPayload["WherePurchased"] = CopernicusEcommEvent.WherePurchasedFrom;
            eventPayload["LastNodePlayed"] = CopernicusEcommEvent.LastNodePlayed;

            CopernicusClient.SendMetric("Ecomm", eventPayload);
        }
    }
}
