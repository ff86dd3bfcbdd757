/*
 * Removes the performance overlay by finding it under the name Unity gives an instantiated prefab
 * clone. It then destroys it through the lifecycle manager.
 */
using BravoNor.Application;
using UnityEngine;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Removes the performance metrics UI component
	/// </summary>
	public class HidePerformanceMetricsCommand : HeroesCommand
	{
		[Inject]
		public ObjectLifecycleManager ObjectLifeManager { private get; set; }

		public override void Execute()
		{
			GameObject go = GameObject.Find("PerformanceMetrics(Clone)");
			// If no overlay is shown, nothing happens.
			if (go != null)
				ObjectLifeManager.Destroy(go);
		}
	}
}
