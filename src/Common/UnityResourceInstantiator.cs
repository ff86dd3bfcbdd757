/*
 * Synchronous and asynchronous instantiation share one route: load the prefab through Loader,
 * instantiate it through the prefab overload, then register its views with the context before the
 * caller gets the requested component. The plain load and unload methods pass straight through to
 * Loader.
 */
using System;
using BravoNor.Engine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BravoNor.Common
{
	/// <summary>
	/// Loads through the bound ResourceLoader and instantiates with the engine. InstantiatePrefab
	/// hands every view of the new object, inactive ones included, to this context, which mediates
	/// those not yet registered.
	/// </summary>
	public class UnityResourceInstantiator : SimpleUnityGameObjectInstantiator, ResourceInstantiator
	{
		[Inject]
		public ResourceLoader Loader { private get; set; }

		[Inject(ContextKeys.CONTEXT)]
		public IContext Context { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		public T InstantiatePrefab<T>(string path, GameObject parent) where T : Component
		{
			GameObject instance = InstantiatePrefabWithoutContextAdd(path, parent);
			// A missing prefab has already been logged and gives null here rather than an
			// exception; a found prefab lacking T also gives null, through GetComponent.
			return instance == null ? null : AddViewsToContext(instance).GetComponent<T>();
		}

		public ResourceLoadRequest InstantiatePrefabAsync<T>(string path, Action<T> onInstantiated, GameObject parent = null) where T : Component
		{
			return Loader.LoadResourceAsync<GameObject>(path, prefab =>
			{
				// The async path does not log a missing prefab; it only reports null to the
				// callback.
				if (prefab == null)
				{
					onInstantiated(null);
					return;
				}
				// Views are handed to the context before the callback runs, so the callback's
				// component belongs to an already registered hierarchy.
				onInstantiated(AddViewsToContext(InstantiatePrefabWithoutContextAdd(prefab, parent)).GetComponent<T>());
			});
		}

		/// <summary>
		/// This public path logs a missing prefab but leaves the new object's views unregistered
		/// with the context.
		/// </summary>
		public GameObject InstantiatePrefabWithoutContextAdd(string path, GameObject parent = null)
		{
			GameObject prefab = Loader.LoadResource<GameObject>(path);
			if (prefab == null)
			{
				Logger.LogError(LogChannels.RESOURCE_LOADING, "No prefab to instantiate at " + path);
				return null;
			}
			return InstantiatePrefabWithoutContextAdd(prefab, parent);
		}

		private GameObject AddViewsToContext(GameObject instance)
		{
			foreach (View view in instance.GetComponentsInChildren<View>(true))
			{
				Context.AddView(view);
			}
			return instance;
		}

		public T LoadResource<T>(string path) where T : Object
		{
			return Loader.LoadResource<T>(path);
		}

		public ResourceLoadRequest LoadResourceAsync<T>(string path, Action<T> onResourceLoaded) where T : Object
		{
			return Loader.LoadResourceAsync(path, onResourceLoaded);
		}

		public T LoadPrefab<T>(string path) where T : class
		{
			return Loader.LoadPrefab<T>(path);
		}

		public void UnloadAsset(string path)
		{
			Loader.UnloadAsset(path);
		}

		public AsyncOperation UnloadUnusedAssets()
		{
			return Loader.UnloadUnusedAssets();
		}
	}
}
