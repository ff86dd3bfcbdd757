/*
 * Builds the metrics client. When sharing is enabled it creates a Copernicus that receives every
 * setting. Otherwise it returns a NullCopernicus that takes none of the arguments. The method is
 * virtual, so a subclass can return another ICopernicus.
 */
using Lanronix.Copernicus;
using LanroNix.Utilities;
using UnityEngine;

namespace BravoNor.Common
{
    public class CopernicusFactory
    {
        public CopernicusFactory()
        {
        }

        public virtual ICopernicus CreateCopernicus(MonoBehaviour parent, IThrottleProvider throttleProvider, string metricsServiceUrl, string product, string platform, string productVersion, string metricsVersion, string deviceId, ILog logger, bool sharingEnabled, IPersistor persistor, SamplingKeyProvider samplingKeyProvider)
        {
            if (sharingEnabled)
            {
                return new Copernicus(parent, throttleProvider, metricsServiceUrl, product, platform, productVersion, metricsVersion, deviceId, logger, persistor, samplingKeyProvider);
            }
            else
            {
                return new NullCopernicus();
            }
        }
    }
}
