/*
 * Command that reads the value Swrve campaigns assign to the "ab_test_id" resource and sends it as
 * a custom Nimble telemetry event, with the fixed key type and event codes set in the code.
 */
using BravoNor.Swrve;
using BravoNor.Application;
using System.Collections.Generic;

namespace BravoNor.Common
{
	public class SendCustomNimbleEventsCommand : TimedCommand
	{
        [Inject]
        public IHeroesSwrveClient HeroesSwrveClient { private get; set; }

        [Inject]
        public NimbleTelemetry NimbleTelemetry { private get; set; }

        public SendCustomNimbleEventsCommand() 
		{}

        protected override void OnExecute()
        {
			Dictionary<string, string> abTestIdParams = new Dictionary<string, string>();
			abTestIdParams["keyType01"] = "15";
			abTestIdParams["keyValue01"] = HeroesSwrveClient.GetAssignedValueForAllCampaignResources("ab_test_id");
            NimbleTelemetry.LogCustomEvent("3406", "ab_test_id", abTestIdParams);
        }
    }
}
