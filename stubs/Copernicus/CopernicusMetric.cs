// Stand-in for the Copernicus SDK's metric record: one row for a metrics table, with the key it is sampled by.
using System;
using System.Collections;

namespace Lanronix.Copernicus
{
    public class CopernicusMetric
    {
        public string MetricsType;
        public Hashtable Payload;
        public string SamplingKey;
        public DateTime Timestamp;
    }
}
