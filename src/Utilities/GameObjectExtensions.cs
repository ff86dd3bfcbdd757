/*
 * Two extension methods that return a GameObject's existing component of type T, or add one when
 * it is absent; both give the same result.
 */
using UnityEngine;

namespace BravoNor.Utilities
{
	public static class GameObjectExtensions
	{
		public static T EnsureComponent<T>(this GameObject go) where T : MonoBehaviour
		{
			T result = go.GetComponent<T>();
			if (result == null)
			{
				result = go.AddComponent<T>();
			}
			return result;
		}

		public static T GetOrAddComponent<T>(this GameObject go) where T : MonoBehaviour
		{
			T result = go.GetComponent<T>();
			if (result == null)
			{
				return go.AddComponent<T>();
			}
			return result;
		}
	}
}
