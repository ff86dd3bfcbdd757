/*
 * Sends one GameCurrency metrics row from the injected currency event, built on the base payload
 * minus a fixed field list.
 */
using BravoNor.Application;
using BravoNor.Utilities;
using BravoNor.Common;
using System.Collections;

namespace BravoNor.CopernicusEvents
{ 
	public class SendCopernicusGameCurrencyEventCommand : HeroesCommand
	{
		[Inject]
		public CopernicusGameCurrencyEvent CopernicusGameCurrencyEvent { private get; set; }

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
			// Amount and balance are converted to strings, so a sink such as a silver purchase
			// arrives as text like -500; the gem balances keep their original types.
			eventPayload["Amount"] = CopernicusGameCurrencyEvent.Amount.ToString();
			eventPayload["CurrentBalance"] = CopernicusGameCurrencyEvent.CurrentBalanceAfterEvent.ToString();
			// Source and Type go out as enum names, for example Purchase and Silver from the
			// silver purchase reporter.
			eventPayload["Source"] = CopernicusGameCurrencyEvent.Source.ToString();
			eventPayload["Subtype"] = CopernicusGameCurrencyEvent.SubType;
			eventPayload["Type"] = CopernicusGameCurrencyEvent.Type.ToString();
			eventPayload["GrindGemAmount"] = CopernicusGameCurrencyEvent.TotalGrindGemsBalanceAfterEvent;
			eventPayload["PurchaseGemAmount"] = CopernicusGameCurrencyEvent.TotalPurchasedGemsBalanceAfterEvent;
			// FBID is always written as an empty string, replacing any base payload value under
			// that key.
			eventPayload["FBID"] = string.Empty;

            CopernicusClient.SendMetric("GameCurrency", eventPayload);
		}
	}
}
