using UnityEngine;

namespace BravoNor.Utilities
{
    public static class ComponentExtensions
    {
        /// <summary>
        /// The component on the same object, or a new one added when there is none.
        /// </summary>
        public static T GetComponentOrDefault<T>(this Component component) where T : Component
        {
            T found = component.GetComponent<T>();
            return found != null ? found : component.gameObject.AddComponent<T>();
        }

        /// <summary>
        /// The component implementing TInterface, or a new TDefault added when there is none.
        /// </summary>
        public static TInterface GetComponentOrDefault<TInterface, TDefault>(this Component component)
            where TInterface : class where TDefault : Component, TInterface
        {
            TInterface found = component.GetComponent<TInterface>();
            return found != null && !(found is Object unityObject && unityObject == null) ? found : component.gameObject.AddComponent<TDefault>();
        }
    }
}
