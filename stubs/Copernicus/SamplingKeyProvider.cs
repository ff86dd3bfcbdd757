// Stand-in for Lanronix.Copernicus.SamplingKeyProvider: the key a metric is sampled by; this default keys every metric of one run alike.
using System;

namespace Lanronix.Copernicus
{
    public class SamplingKeyProvider
    {
        private readonly string SessionKey = Guid.NewGuid().ToString();

        public virtual string GetSamplingKey()
        {
            return SessionKey;
        }
    }
}
