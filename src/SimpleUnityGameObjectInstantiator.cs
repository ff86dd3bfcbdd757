using UnityEngine;

namespace BravoNor
{
	/// <summary>
	/// Clones with the engine; under a parent the clone keeps its local layout.
	/// </summary>
	public class SimpleUnityGameObjectInstantiator : GameObjectInstantiator
	{
		public GameObject InstantiatePrefabWithoutContextAdd(GameObject prefab, GameObject parent = null)
		{
			return parent == null ? Object.Instantiate(prefab) : Object.Instantiate(prefab, parent.transform, false);
		}
	}
}
