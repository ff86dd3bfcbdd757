/*
 * An interface that instantiates a prefab, with an optional parent that defaults to null.
 */
using UnityEngine;

namespace BravoNor
{
	public interface GameObjectInstantiator
	{
		GameObject InstantiatePrefabWithoutContextAdd(GameObject prefab, GameObject parent = null);
	}
}
