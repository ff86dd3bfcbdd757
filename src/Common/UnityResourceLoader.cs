using System;
using System.Collections;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BravoNor.Common
{
	/// <summary>
	/// Loads from the engine's Resources folders. Paths are Resources-relative and without an
	/// extension.
	/// </summary>
	public class UnityResourceLoader : ResourceLoader
	{
		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		public T LoadResource<T>(string path) where T : Object
		{
			T resource = Resources.Load<T>(path);
			if (resource == null)
			{
				Logger.LogVerbose(LogChannels.RESOURCE_LOADING, () => string.Format("No {0} in Resources at {1}", typeof(T).Name, path));
			}
			return resource;
		}

		/// <summary>
		/// The callback runs on a later frame, with null when nothing is at the path.
		/// </summary>
		public ResourceLoadRequest LoadResourceAsync<T>(string path, Action<T> onResourceLoaded) where T : Object
		{
			var request = new CancelableResourceLoadRequest();
			RoutineRunner.StartCoroutine(LoadAfterAFrame(path, onResourceLoaded, request));
			return request;
		}

		private IEnumerator LoadAfterAFrame<T>(string path, Action<T> onResourceLoaded, CancelableResourceLoadRequest request) where T : Object
		{
			yield return null;
			if (!request.IsCanceled())
			{
				onResourceLoaded(LoadResource<T>(path));
			}
		}

		public T LoadPrefab<T>(string path) where T : class
		{
			GameObject prefab = LoadResource<GameObject>(path);
			if (prefab == null)
			{
				return null;
			}
			return prefab as T ?? prefab.GetComponent<T>();
		}

		/// <summary>
		/// Assets loaded from Resources are freed by UnloadUnusedAssets once nothing references them.
		/// </summary>
		public void UnloadAsset(string path)
		{
		}

		public AsyncOperation UnloadUnusedAssets()
		{
			return Resources.UnloadUnusedAssets();
		}
	}
}
