// Stand-in for UnityEngine.MonoBehaviour: coroutines and delayed calls run by the stand-in's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            coroutines.Add(coroutine);
            EngineLoop.AddCoroutine(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = (IEnumerator)Lifecycle.Invoke(this, methodName, value);
            Coroutine coroutine = StartCoroutine(routine);
            if (coroutine != null)
            {
                coroutine.methodName = methodName;
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine?.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.Where(c => c.Runs(routine)).ToList())
            {
                c.Stop();
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName).ToList())
            {
                c.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                c.Stop();
            }
        }

        /// <summary>
        /// Invoke and InvokeRepeating run as coroutines in this stub, so StopAllCoroutines and
        /// deactivating the object also cancel them; in Unity, StopAllCoroutines leaves pending
        /// invokes in place.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(InvokeLater(methodName, time, repeatRate));
        }

        public void CancelInvoke()
        {
            foreach (Coroutine c in coroutines.Where(c => c.invokedMethod != null).ToList())
            {
                c.Stop();
            }
        }

        public void CancelInvoke(string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => c.invokedMethod == methodName).ToList())
            {
                c.Stop();
            }
        }

        public bool IsInvoking(string methodName)
        {
            return coroutines.Any(c => c.invokedMethod == methodName);
        }

        private IEnumerator InvokeLater(string methodName, float time, float repeatRate)
        {
            coroutines[coroutines.Count - 1].invokedMethod = methodName;
            yield return new WaitForSeconds(time);
            do
            {
                Lifecycle.Invoke(this, methodName, null);
                if (repeatRate >= 0f)
                {
                    yield return new WaitForSeconds(repeatRate);
                }
            }
            while (repeatRate >= 0f);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
