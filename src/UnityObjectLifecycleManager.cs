using UnityEngine;

namespace BravoNor
{
	/// <summary>
	/// Destroys through the engine, so the object goes at the end of the frame.
	/// </summary>
	public class UnityObjectLifecycleManager : ObjectLifecycleManager
	{
		private static readonly UnityObjectLifecycleManager Instance = new UnityObjectLifecycleManager();

		public static UnityObjectLifecycleManager GetInstance()
		{
			return Instance;
		}

		public void Destroy(GameObject gameObject)
		{
			Object.Destroy(gameObject);
		}
	}
}
