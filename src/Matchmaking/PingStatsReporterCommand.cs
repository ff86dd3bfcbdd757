/*
 * Reports a completed ping: it tags the stats with the connection type and sends a
 * PvP_Match_Progress event through the Copernicus merger and sender. The table passed to Send is
 * additionalStats, the second argument of the merge, not Stats.Stats itself.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Matchmaking
{
    public class PingStatsReporterCommand : HeroesCommand
    {
        private const string CONNECTIONTYPE_KEY = "ConnectionType";
        private const string WIRELESS = "Wireless";
        private const string CELLULAR = "Cellular";

        [Inject]
        public CopernicusDataMergerAndSender MergerSender { private get; set;}
        [Inject]
        public PingStats Stats { private get; set; }
        [Inject]
        public NimbleNetwork Network { private get; set; }

        public override void Execute()
        {
            var connectionType = GetNetworkTypeAsString();

            var additionalStats = new Hashtable() { { CONNECTIONTYPE_KEY, connectionType } };

            HashtableMerger.Merge(Stats.Stats, additionalStats);
            MergerSender.Send("PvP_Match_Progress", additionalStats);
            
        }

        private string GetNetworkTypeAsString()
        {
            // Whenever IsNetworkWifi returns false, the connection is reported as Cellular.
            if (Network.IsNetworkWifi())
            {
                return WIRELESS;
            }
            return CELLULAR;
        }
    }
}
