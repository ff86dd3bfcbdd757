/*
 * Starts and stops coroutines by string key, so a routine can be stopped by its key alone.
 */
using System.Collections;

namespace BravoNor.Utilities
{
    public interface CachingRoutineRunner
    {
        void StartCoroutine(string key, IEnumerator method);
        void StopCoroutine(string key);
    }
}
