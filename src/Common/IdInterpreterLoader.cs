/*
 * Tries each added interpreter in the order added for sync, async and prefab loads, returns the
 * first that reports success, and logs a warning when none does. Unloading goes to every
 * interpreter, since the loader does not track which one served a path.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BravoNor.Common
{
	/// <summary>
	/// Asks its interpreters in priority order and takes the first that has the resource.
	/// </summary>
	public class IdInterpreterLoader : ResourceLoader
	{
		private readonly List<IdInterpreter> Interpreters = new List<IdInterpreter>();

		[Inject]
		public ChannelLogger Logger { private get; set; }

		/// <summary>
		/// Appending makes the newest interpreter the last one asked, so earlier ones take
		/// precedence for the same path.
		/// </summary>
		public void AddNewLowestPriorityInterpreter(IdInterpreter interpreter)
		{
			Interpreters.Add(interpreter);
		}

		public T LoadResource<T>(string path) where T : Object
		{
			foreach (IdInterpreter interpreter in Interpreters)
			{
				T resource;
				if (interpreter.LoadResource(path, out resource))
				{
					return resource;
				}
			}
			// The message is passed as a lambda, so the logger can build the text only when it
			// needs it.
			Logger.LogWarning(LogChannels.RESOURCE_LOADING, () => string.Format("Could not load {0} from {1}", typeof(T).Name, path));
			return null;
		}

		/// <summary>
		/// When no interpreter can start the load, the callback gets null at once and no request is
		/// returned.
		/// </summary>
		public ResourceLoadRequest LoadResourceAsync<T>(string path, Action<T> onResourceLoaded) where T : Object
		{
			foreach (IdInterpreter interpreter in Interpreters)
			{
				ResourceLoadRequest request;
				if (interpreter.LoadResourceAsync(path, onResourceLoaded, out request))
				{
					return request;
				}
			}
			Logger.LogWarning(LogChannels.RESOURCE_LOADING, () => string.Format("Could not start loading {0} from {1}", typeof(T).Name, path));
			onResourceLoaded(null);
			return null;
		}

		public T LoadPrefab<T>(string path) where T : class
		{
			foreach (IdInterpreter interpreter in Interpreters)
			{
				T prefab;
				if (interpreter.LoadPrefab(path, out prefab))
				{
					return prefab;
				}
			}
			Logger.LogWarning(LogChannels.RESOURCE_LOADING, () => string.Format("Could not load prefab {0} from {1}", typeof(T).Name, path));
			return null;
		}

		public void UnloadAsset(string path)
		{
			foreach (IdInterpreter interpreter in Interpreters)
			{
				interpreter.UnloadAsset(path);
			}
		}

		/// <summary>
		/// Not routed through the interpreters; it asks Unity to unload every asset that is no
		/// longer referenced, and the returned operation completes when that is done.
		/// </summary>
		public AsyncOperation UnloadUnusedAssets()
		{
			return Resources.UnloadUnusedAssets();
		}
	}
}
