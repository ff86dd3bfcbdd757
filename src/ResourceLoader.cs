using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BravoNor
{
	/// <summary>
	/// Loads assets by path. A missing asset loads as null; an async load that cannot start returns
	/// a null request.
	/// </summary>
	public interface ResourceLoader
	{
		T LoadResource<T>(string path) where T : Object;

		ResourceLoadRequest LoadResourceAsync<T>(string path, Action<T> onResourceLoaded) where T : Object;

		T LoadPrefab<T>(string path) where T : class;

		void UnloadAsset(string path);

		AsyncOperation UnloadUnusedAssets();
	}
}
