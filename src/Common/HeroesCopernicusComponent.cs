using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Drives the telemetry client from the player loop: it delivers queued metrics every frame and
    /// saves the queue when the app is paused or quits.
    /// </summary>
    public class HeroesCopernicusComponent : MonoBehaviour
    {
        private CopernicusClient CopernicusClient;

        public void SetCopernicusClient(CopernicusClient copernicusClient)
        {
            CopernicusClient = copernicusClient;
        }

        private void Update()
        {
            CopernicusClient?.Update();
        }

        private void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                CopernicusClient?.SaveQueue();
            }
        }

        private void OnApplicationQuit()
        {
            CopernicusClient?.SaveQueue();
        }
    }
}
