/*
 * Copies every field of the injected asset bundle download event onto the client's base payload
 * and sends it to the Patch table. Unlike the crafting, ecomm, funnel and currency commands it
 * drops no base fields. It uses indexer assignment, so a key already present in the base payload
 * is overwritten instead of causing a duplicate-key exception.
 */
using BravoNor.Application;
using BravoNor.Common;
using System.Collections;
using BravoNor.CopernicusEvents;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusAssetBundleDownloadEventCommand : HeroesCommand
    {
        [Inject]
        public CopernicusAssetBundleDownloadEvent CopernicusAssetBundleDownloadEvent { private get; set; }

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        public override void Execute()
        {
            Hashtable eventPayload = CopernicusClient.GetBasePayload();
            eventPayload["AssetBundlePath"] = CopernicusAssetBundleDownloadEvent.AssetBundleUrlPath;
            // The duration is taken in milliseconds, so the DownloadDuration column holds
            // milliseconds.
            eventPayload["DownloadDuration"] = CopernicusAssetBundleDownloadEvent.DownloadDurationMilliseconds;
            eventPayload["DownloadCount"] = CopernicusAssetBundleDownloadEvent.DownloadCount;
            eventPayload["DownloadSizeBytes"] = CopernicusAssetBundleDownloadEvent.DownloadSizeBytes;
            eventPayload["ErrorMessage"] = CopernicusAssetBundleDownloadEvent.ErrorMessage;
            eventPayload["ErrorCode"] = CopernicusAssetBundleDownloadEvent.ErrorCode;
            eventPayload["OnWifi"] = CopernicusAssetBundleDownloadEvent.OnWifi;
            eventPayload["AssetBundleVersion"] = CopernicusAssetBundleDownloadEvent.AssetBundleVersion;
            eventPayload["EventType"] = CopernicusAssetBundleDownloadEvent.EventType;

            CopernicusClient.SendMetric("Patch", eventPayload);
        }
    }
}
