/*
 * Caches resources by path and reports completion through a callback taking the path and a bool.
 * It also hands out cached objects and instances of View types.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BravoNor.Common
{
	public interface ResourceCache
	{
		ResourceLoadRequest CacheResource(string path, Action<string, bool> onCached);

		ResourceLoadRequest CacheResource<T>(string path, Action<string, bool> onCached) where T : Object;

		Object GetCachedResource(string path);

		T GetInstance<T>(string path, GameObjectInstantiator instantiator, GameObject parent = null) where T : View;
		void Clear();

		void UncacheResource(string path);
	}
}
