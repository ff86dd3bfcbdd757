/*
 * Loads resources asynchronously through the injected loader and keeps each successful result by
 * path, so later lookups and prefab instances come from memory until the path is uncached, which
 * also unloads the asset.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BravoNor.Common
{
	/// <summary>
	/// Keeps loaded resources by path until they are uncached.
	/// </summary>
	public class HeroesResourceCache : ResourceCache
	{
		private readonly Dictionary<string, Object> CachedResources = new Dictionary<string, Object>();

		[Inject]
		public ResourceLoader Loader { private get; set; }

		public ResourceLoadRequest CacheResource(string path, Action<string, bool> onCached)
		{
			return CacheResource<Object>(path, onCached);
		}

		public ResourceLoadRequest CacheResource<T>(string path, Action<string, bool> onCached) where T : Object
		{
			return Loader.LoadResourceAsync<T>(path, resource =>
			{
				if (resource != null)
				{
					// Only successful loads are stored, and a later load of the same path replaces
					// the earlier entry; the callback's bool tells the caller whether the resource
					// was cached.
					CachedResources[path] = resource;
				}
				onCached(path, resource != null);
			});
		}

		public Object GetCachedResource(string path)
		{
			Object resource;
			CachedResources.TryGetValue(path, out resource);
			return resource;
		}

		public T GetInstance<T>(string path, GameObjectInstantiator instantiator, GameObject parent = null) where T : View
		{
			GameObject prefab = GetCachedResource(path) as GameObject;
			return prefab == null ? null : instantiator.InstantiatePrefabWithoutContextAdd(prefab, parent).GetComponent<T>();
		}

		public void Clear()
		{
			// The keys are copied first because UncacheResource removes entries from the
			// dictionary during the loop.
			foreach (string path in new List<string>(CachedResources.Keys))
			{
				UncacheResource(path);
			}
		}

		public void UncacheResource(string path)
		{
			if (CachedResources.Remove(path))
			{
				Loader.UnloadAsset(path);
			}
		}
	}
}
