/*
 * Declares a metrics client. It is initialized with an owning MonoBehaviour and updated, and it
 * sends metrics as a type string plus a Hashtable payload, optionally with a sampling key
 * provider.
 */
using System.Collections;
using Lanronix.Copernicus;
using UnityEngine;

namespace BravoNor.Common {
	public interface CopernicusClient
	{
		void Initialize(MonoBehaviour owningBehavior);

		bool IsInitialized();

		void Update();

		void SaveQueue();

		Hashtable GetBasePayload();

		void SendMetric(string inMetricsType, Hashtable inPayload);

		void SendMetric(string inMetricsType, Hashtable inPayload, SamplingKeyProvider samplingKeyProvider);
	}
}
