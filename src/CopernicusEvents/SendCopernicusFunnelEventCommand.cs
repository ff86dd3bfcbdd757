/*
 * Sends one Funnel metrics row from the injected funnel event, built on the base payload minus a
 * fixed field list.
 */
using System.Collections;
using BravoNor.Engine;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
	public class SendCopernicusFunnelEventCommand: HeroesCommand
	{
		[Inject]
		public CopernicusFunnelEvent CopernicusFunnelEvent { private get; set; }

		[Inject]
		public CopernicusClient CopernicusClient { private get; set; }

		public override void Execute()
		{
			string[] excludedFields = { "FUEComplete",
										"EventType",
										"TransactionCount",
										"HardwareVersion",
										"OSVersion",
										"Connected"
										};

			Hashtable eventPayload = CopernicusClient.GetBasePayload().ExceptKeys(excludedFields);
			// The funnel step is sent both as its numeric enum value and as its name, so
			// renumbering or renaming enum members changes the reported data; FunnelVersion is a
			// fixed 3.
			eventPayload["FunnelVersion"] = 3;
			eventPayload["EventNumber"] = (int)CopernicusFunnelEvent.FunnelEvent;
			eventPayload["EventName"] = CopernicusFunnelEvent.FunnelEvent.ToString();
			eventPayload["TimeToComplete"] = CopernicusFunnelEvent.TimeToComplete;
			eventPayload["ActionTaken"] = CopernicusFunnelEvent.ActionTaken;
			eventPayload["EventSubtype"] = CopernicusFunnelEvent.EventSubtype;

            CopernicusClient.SendMetric("Funnel", eventPayload);
		}
	}
}
