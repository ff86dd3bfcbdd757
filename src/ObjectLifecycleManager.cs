/*
 * Contract for destroying a GameObject; the implementation decides how.
 */
using UnityEngine;

namespace BravoNor
{
	public interface ObjectLifecycleManager
	{
		void Destroy(GameObject gameObject);
	}
}
