/*
 * Loads resources by string identifier, returning a bool result and handing the value back through
 * an out parameter. Object here is UnityEngine.Object, because UnityEngine is the only namespace
 * imported.
 */
using UnityEngine;

namespace BravoNor.Common
{
	public interface IdInterpreter
	{
		bool LoadResource<T>(string identifier, out T loadedResource) where T : Object;

		bool LoadResourceAsync<T>(string identifier, System.Action<T> onResourceLoaded, out ResourceLoadRequest pendingRequest) where T : Object;

		bool LoadPrefab<T>(string identifier, out T loadedResource) where T : class;

		void UnloadAsset(string identifier);
	}
}
