/*
 * Instantiates the performance-metrics prefab under the ApplicationRoot object and hands the
 * injected run type to its view.
 */
using BravoNor.Application;
using UnityEngine;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Instantiates the performance metrics UI component in the scene
	/// </summary>
	public class ShowPerformanceMetricsCommand : HeroesCommand
	{
		[Inject]
		public ResourceInstantiator ResInstantiator { private get; set; }

		[Inject]
		public PerformanceRunType RunType { private get; set; }

		public override void Execute()
		{
			GameObject root = GameObject.Find("ApplicationRoot");
			// The resulting object is named "PerformanceMetrics(Clone)", which is the name the
			// hide command searches for.
			GameObject perfGO = ResInstantiator.InstantiatePrefabWithoutContextAdd(
				"Prefabs/UI/Cheats/PerformanceMetrics", root);
			CheatsPerformanceMetricsView view = perfGO.GetComponent<CheatsPerformanceMetricsView>();
			// If the prefab has no view component, the overlay still appears but its run type
			// stays unset.
			if (null != view)
			{
				view.RunType = RunType;
			}
		}
	}
}
