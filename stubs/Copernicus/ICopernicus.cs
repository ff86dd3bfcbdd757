// Stand-in for Lanronix.Copernicus.ICopernicus, the Copernicus telemetry client: metrics are queued, then delivered on Update.
using System.Collections;

namespace Lanronix.Copernicus
{
    public interface ICopernicus
    {
        void SendMetric(string metricsType, Hashtable payload);

        void SendMetric(string metricsType, Hashtable payload, SamplingKeyProvider samplingKeyProvider);

        void Update();

        void SaveQueue();
    }
}
