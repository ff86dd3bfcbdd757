/*
 * Wraps the injected IRoutineRunner so that each key names at most one routine started through it.
 * StopCoroutine stops a key's routine and forgets it, and it ignores keys it does not know.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.Engine.Utilities;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Keeps one running coroutine per key; starting a key again stops the routine it held.
    /// </summary>
    public class UnityCachingRoutineRunner : CachingRoutineRunner
    {
        private readonly Dictionary<string, IEnumerator> Routines = new Dictionary<string, IEnumerator>();

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        public void StartCoroutine(string key, IEnumerator method)
        {
            StopCoroutine(key);
            // A routine that ends on its own stays in the map until its key is started or stopped
            // again.
            Routines[key] = method;
            RoutineRunner.StartCoroutine(method);
        }

        public void StopCoroutine(string key)
        {
            IEnumerator routine;
            if (Routines.TryGetValue(key, out routine))
            {
                Routines.Remove(key);
                RoutineRunner.StopCoroutine(routine);
            }
        }
    }
}
