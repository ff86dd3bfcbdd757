using System.Collections;

namespace BravoNor.Engine.Utilities
{
    /// <summary>
    /// Runs coroutines for objects that are not MonoBehaviours.
    /// </summary>
    public interface IRoutineRunner
    {
        void StartCoroutine(IEnumerator routine);

        void StopCoroutine(IEnumerator routine);
    }
}
