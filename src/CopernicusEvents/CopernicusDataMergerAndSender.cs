using System.Collections;
using BravoNor.Common;
using Lanronix.Copernicus;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Sends a table's own fields on top of the client's base payload; on a clash the table's
    /// value wins.
    /// </summary>
    public class CopernicusDataMergerAndSender
    {
        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        public void Send(string metricsTable, Hashtable data)
        {
            CopernicusClient.SendMetric(metricsTable, HashtableMerger.Merge(data, CopernicusClient.GetBasePayload()));
        }

        public void Send(string metricsTable, Hashtable data, SamplingKeyProvider samplingKeyProvider)
        {
            CopernicusClient.SendMetric(metricsTable, HashtableMerger.Merge(data, CopernicusClient.GetBasePayload()), samplingKeyProvider);
        }
    }
}
