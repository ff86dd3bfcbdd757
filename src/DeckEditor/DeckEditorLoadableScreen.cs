/*
 * Serves as the loadable screen for the deck editor. Once the prefab is instantiated, it hands the
 * config to the shell view, reports the screen ready when the editor finishes loading, and
 * forwards transition and interactivity events as shell signals. PrefabInstantiated must run
 * before the other overrides, which use the shell it stores.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.DeckEditor
{
	public class DeckEditorLoadableScreen : PrefabListLoadableScreen
	{
		private DeckEditorInstantiatingView InstantiatedScreen;

		public CardScreenConfig CardScreenConfig;

		public DeckEditorLoadableScreen()
		{
			WaitsForView = true;
		}

		protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
		{
			InstantiatedScreen = instantiatedObject.GetComponent<DeckEditorInstantiatingView>();
			InstantiatedScreen.CardScreenConfig = CardScreenConfig;
			InstantiatedScreen.OnDeckEditorLoadedSignal.AddOnce(SendScreenReadyNotification);
		}

		public override void OnScreenTransitionComplete()
		{
			InstantiatedScreen.OnTransitionFinishedSignal.Dispatch();
		}

		public override void OnScreenInteractive()
		{
			base.OnScreenInteractive();
			InstantiatedScreen.OnScreenInteractiveSignal.Dispatch();
		}
		
		public override void OnScreenNotInteractive()
		{
			base.OnScreenNotInteractive();
			InstantiatedScreen.OnScreenNotInteractiveSignal.Dispatch();
		}
	}
}
