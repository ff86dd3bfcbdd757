using UnityEngine;

namespace BravoNor
{
	/// <summary>
	/// Clones with the engine; under a parent the clone keeps its local layout. The clone wakes outside the
	/// parent's tree and is parented after, so every view of it has run its own Awake before any joins a context.
	/// </summary>
	public class SimpleUnityGameObjectInstantiator : GameObjectInstantiator
	{
		public GameObject InstantiatePrefabWithoutContextAdd(GameObject prefab, GameObject parent = null)
		{
			GameObject instance = Object.Instantiate(prefab);
			if (parent != null)
			{
				instance.transform.SetParent(parent.transform, false);
			}
			return instance;
		}
	}
}
