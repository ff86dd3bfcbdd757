/*
 * Sends one Social row: the Facebook id, the Facebook friends value and the in-game friends value.
 * They sit on top of the base payload, with several device, lifetime and test keys left out.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusSocialUserEventCommand : HeroesCommand
    {
        [Inject]
        public CopernicusSocialUserEvent CopernicusSocialUserEvent { private get; set; }

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        public override void Execute()
        {
            string[] excludeKeys = { "FUEComplete", "Country", "TransactionCount", "HardwareVersion", "OSVersion", "Connected", "LifetimeGames", "TestID" };

            var payload = CopernicusClient.GetBasePayload().ExceptKeys(excludeKeys);
            
            // Indexer assignment overwrites a key that already exists instead of throwing as
            // Hashtable.Add would.
            payload["FBID"] = CopernicusSocialUserEvent.FbId;
            payload["FBFriends"] = CopernicusSocialUserEvent.FbFriends;
            payload["InGameFriends"] = CopernicusSocialUserEvent.InGameFriends;
            
            
            CopernicusClient.SendMetric("Social", payload);
        }
    }
}
