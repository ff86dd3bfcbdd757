/*
 * Adapts ResourceLoader to IdInterpreter: each identifier is cut down to the part after its last
 * "Resources" folder name, loaded through ResourceLoader, and success is reported as a bool.
 */
using System;
using UnityEngine;

namespace BravoNor.Common
{
    public class ResourceLoaderInterpreter : IdInterpreter
    {
        private readonly ResourceLoader ResourceLoader;

        public ResourceLoaderInterpreter(ResourceLoader resLoader)
        {
            this.ResourceLoader = resLoader;
        }

        //trim the "Resources" portion of the resource path because unity wants it that way
        private string TrimResourcesFrom(string identifier)
        {
            // The match ignores case and takes the last occurrence. Example:
            // "Assets/Art/Resources/Icons/Sword" has the match at index 11, so the first 20
            // characters are removed, leaving "/Icons/Sword"; identifiers without the word pass
            // unchanged.
            int resourceStartIdx = identifier.LastIndexOf("Resources", StringComparison.InvariantCultureIgnoreCase);

            return resourceStartIdx == -1
                ? identifier
                : identifier.Remove(0, resourceStartIdx + "Resources".Length);
        }

        public bool LoadResource<T>(string identifier, out T loadedResource) where T : UnityEngine.Object
        {
            loadedResource = ResourceLoader.LoadResource<T>(TrimResourcesFrom(identifier));

            // Success is a null check alone; for UnityEngine.Object the overloaded != also treats
            // destroyed objects as null.
            return loadedResource != null;
        }

        public bool LoadResourceAsync<T>(string identifier, Action<T> onResourceLoaded, out ResourceLoadRequest pendingRequest) where T : UnityEngine.Object
        {
            pendingRequest = ResourceLoader.LoadResourceAsync(TrimResourcesFrom(identifier), onResourceLoaded);
            // True means only that a request was started; the asset itself arrives later through
            // onResourceLoaded.
            return pendingRequest != null;
        }

        public bool LoadPrefab<T>(string identifier, out T loadedResource) where T : class
        {
            loadedResource = ResourceLoader.LoadPrefab<T>(TrimResourcesFrom(identifier));

            // T is only constrained to class, so this is a plain reference null check.
            return loadedResource != null;
        }

        public void UnloadAsset(string identifier)
        {
        }
    }
}
