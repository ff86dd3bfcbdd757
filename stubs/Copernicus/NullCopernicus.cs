// Stand-in for Lanronix.Copernicus.NullCopernicus, the client used when usage sharing is off: it drops every metric.
using System.Collections;

namespace Lanronix.Copernicus
{
    public class NullCopernicus : ICopernicus
    {
        public void SendMetric(string metricsType, Hashtable payload)
        {
        }

        public void SendMetric(string metricsType, Hashtable payload, SamplingKeyProvider samplingKeyProvider)
        {
        }

        public void Update()
        {
        }

        public void SaveQueue()
        {
        }
    }
}
