// Stand-in for Lanronix.Copernicus.Copernicus, the telemetry client: queues metrics, saves the queue through its persistor, and on Update delivers the sampled-in ones to the service, which here is this object's Delivered list (nothing is posted anywhere).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using LanroNix.Utilities;
using Newtonsoft.Json;
using UnityEngine;

namespace Lanronix.Copernicus
{
    public class Copernicus : ICopernicus
    {
        public const string QUEUE_FILE = "CopernicusQueue";

        public readonly string MetricsServiceUrl;
        public readonly string Product;
        public readonly string Platform;
        public readonly string ProductVersion;
        public readonly string MetricsVersion;
        public readonly string DeviceId;

        /// <summary>
        /// The metrics the service has received, oldest first.
        /// </summary>
        public readonly List<CopernicusMetric> Delivered = new List<CopernicusMetric>();

        private readonly IThrottleProvider ThrottleProvider;
        private readonly ILog Logger;
        private readonly IPersistor Persistor;
        private readonly SamplingKeyProvider DefaultSamplingKeyProvider;
        private readonly List<CopernicusMetric> Queue;

        public Copernicus(MonoBehaviour parent, IThrottleProvider throttleProvider, string metricsServiceUrl, string product, string platform, string productVersion, string metricsVersion, string deviceId, ILog logger, IPersistor persistor, SamplingKeyProvider samplingKeyProvider)
        {
            ThrottleProvider = throttleProvider;
            MetricsServiceUrl = metricsServiceUrl;
            Product = product;
            Platform = platform;
            ProductVersion = productVersion;
            MetricsVersion = metricsVersion;
            DeviceId = deviceId;
            Logger = logger;
            Persistor = persistor;
            DefaultSamplingKeyProvider = samplingKeyProvider;
            string saved = Persistor.Load(QUEUE_FILE);
            Queue = saved == null ? new List<CopernicusMetric>() : JsonConvert.DeserializeObject<List<CopernicusMetric>>(saved);
        }

        public void SendMetric(string metricsType, Hashtable payload)
        {
            SendMetric(metricsType, payload, DefaultSamplingKeyProvider);
        }

        public void SendMetric(string metricsType, Hashtable payload, SamplingKeyProvider samplingKeyProvider)
        {
            Queue.Add(new CopernicusMetric
            {
                MetricsType = metricsType,
                Payload = (Hashtable)payload.Clone(),
                SamplingKey = (samplingKeyProvider ?? DefaultSamplingKeyProvider).GetSamplingKey(),
                Timestamp = DateTime.UtcNow
            });
        }

        /// <summary>
        /// Until the throttle has its config, metrics wait in the queue; then each is delivered when
        /// its sampling key falls within the share the throttle gives its table, else dropped.
        /// </summary>
        public void Update()
        {
            IThrottle throttle = ThrottleProvider.GetThrottle();
            if (Queue.Count == 0 || !throttle.IsInitialized())
            {
                return;
            }
            foreach (CopernicusMetric metric in Queue)
            {
                if (IsSampledIn(metric.SamplingKey, throttle.GetSamplingValueFor(metric.MetricsType)))
                {
                    Delivered.Add(metric);
                    Logger.Debug("Copernicus " + metric.MetricsType + ": " + JsonConvert.SerializeObject(metric.Payload));
                }
            }
            Queue.Clear();
        }

        public void SaveQueue()
        {
            Persistor.Save(QUEUE_FILE, JsonConvert.SerializeObject(Queue));
        }

        private static bool IsSampledIn(string samplingKey, double share)
        {
            if (share >= 1.0)
            {
                return true;
            }
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(samplingKey ?? string.Empty));
                return BitConverter.ToUInt32(hash, 0) / (double)uint.MaxValue < share;
            }
        }
    }
}
