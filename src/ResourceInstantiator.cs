using System;
using UnityEngine;

namespace BravoNor
{
	/// <summary>
	/// Loads prefabs by path and instantiates them. InstantiatePrefab adds the views of the new object
	/// to the context; the WithoutContextAdd variants leave that to the views themselves.
	/// </summary>
	public interface ResourceInstantiator : ResourceLoader, GameObjectInstantiator
	{
		T InstantiatePrefab<T>(string path, GameObject parent) where T : Component;

		/// <summary>
		/// The callback gets null when the prefab is missing or lacks a T.
		/// </summary>
		ResourceLoadRequest InstantiatePrefabAsync<T>(string path, Action<T> onInstantiated, GameObject parent = null) where T : Component;

		GameObject InstantiatePrefabWithoutContextAdd(string path, GameObject parent = null);
	}
}
