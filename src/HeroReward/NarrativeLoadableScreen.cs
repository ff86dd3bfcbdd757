using BravoNor.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.HeroReward
{
	/// <summary>
	/// A prefab-list screen whose narrative view reports through OnNarrativeComplete when the player
	/// has gone through it.
	/// </summary>
	public class NarrativeLoadableScreen : PrefabListLoadableScreen
	{
		public bool EnableTouchScript;

		public readonly Signal OnNarrativeComplete = new Signal();

		protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
		{
			NarrativeScreenView view = instantiatedObject.GetComponent<NarrativeScreenView>();
			if (view != null)
			{
				view.NarrativeCompleteSignal.AddOnce(OnNarrativeComplete.Dispatch);
			}
		}

		public override bool WantsTouchScript()
		{
			return EnableTouchScript;
		}
	}
}
