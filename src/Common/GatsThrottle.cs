/*
 * Throttle that forwards its initialization check and its per-key sampling values directly to the
 * injected GatsClient, adding no logic of its own.
 */
using LanroNix.Utilities;
using UnityEngine;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.Common
{
    public class GatsThrottle : IThrottle
    {
		[Inject]
		public GatsClientInterface GatsClient { private get; set; }

        public bool IsInitialized()
        {
			return GatsClient.IsInitialized ();
        }

        public double GetSamplingValueFor(string key)
        {
			return GatsClient.GetSamplingValueFor(key);
        }
    }
}
