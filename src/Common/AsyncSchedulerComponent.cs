/*
 * Runs deferred work on Unity coroutines hosted by this MonoBehaviour: a plain action runs one
 * frame later, a CoroutineMethod is stepped through its enumerator, and an IEnumerator is started
 * directly. The work stops if the host GameObject is deactivated or destroyed, as Unity coroutines
 * do.
 */
using System.Collections;
using UnityEngine;

namespace BravoNor.Common
{
    public class AsyncSchedulerComponent : MonoBehaviour, AsyncScheduler
    {
        public void ScheduleAction(System.Action action)
        {
            StartCoroutine(ActionCoroutine(action));
        }

        public void ScheduleCoroutine(global::CoroutineMethod coroutineMethod)
        {
            StartCoroutine(RunCoroutine(coroutineMethod));
        }

        public void ScheduleCoroutine(IEnumerator coroutine)
        {
            StartCoroutine(coroutine);
        }

        private IEnumerator ActionCoroutine(System.Action action)
        {
            // Yielding null defers the action to the next frame instead of running it inside the
            // caller.
            yield return null;

            action();
        }

        private IEnumerator RunCoroutine(global::CoroutineMethod coroutineMethod)
        {
            // Each Current value is yielded to Unity, so waits produced by the CoroutineMethod
            // still take effect.
            while (coroutineMethod.MoveNext())
            {
                yield return coroutineMethod.Current;
            }
        }
    }
}
