using System.Collections;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Engine.Utilities
{
    /// <summary>
    /// Runs coroutines on a component of its own GameObject, created on first use and kept across
    /// scene loads.
    /// </summary>
    public class RoutineRunner : IRoutineRunner
    {
        private AsyncSchedulerComponent Runner;

        public void StartCoroutine(IEnumerator routine)
        {
            GetRunner().StartCoroutine(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            GetRunner().StopCoroutine(routine);
        }

        private MonoBehaviour GetRunner()
        {
            if (Runner == null)
            {
                var runnerObject = new GameObject("RoutineRunner");
                Object.DontDestroyOnLoad(runnerObject);
                Runner = runnerObject.AddComponent<AsyncSchedulerComponent>();
            }
            return Runner;
        }
    }
}
