/*
 * Builds the deck editor when its view registers. It instantiates the editor prefab under the
 * view's parent, creates the controller type named in the config through the injection binder, and
 * gives the controller the screen view, the shell view and the config. The controller runs its
 * extra loads and dispatches the shell's loaded signal, which this mediator turns into a
 * transition-end signal for the deck builder screen. The transition-finished event is forwarded
 * once, and interactivity changes become screen focus calls. OnRemove tears the controller down.
 */
using BravoNor.CopernicusEvents;
using BravoNor.Game;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.DeckEditor
{
	public class DeckEditorInstantiatingViewMediator : Mediator
	{
		[Inject] public DeckEditorInstantiatingView DeckEditorInstantiatingView { private get; set; }
		[Inject] public GameObjectInstantiator GameObjectInstantiator { private get; set; }
		[Inject] public IInjectionBinder InstanceFactory { private get; set; }

		protected CardScreenView CardScreenView;
		protected CardScreenController CardScreenController;

		[Inject] public UIBehaviorTransitionEndSignal TransitionEndSignal { private get; set; }

		public override void OnRegister()
		{
			var screen = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(
				DeckEditorInstantiatingView.DeckEditorPrefab.gameObject,
				DeckEditorInstantiatingView.DeckEditorParent.gameObject);

			CardScreenView = screen.GetComponent<CardScreenView>();
			CardScreenController =
				(CardScreenController) InstanceFactory.GetInstance(DeckEditorInstantiatingView.CardScreenConfig
					.DeckEditorControllerType);
			CardScreenController.SetDeckEditorView(CardScreenView, DeckEditorInstantiatingView,
				DeckEditorInstantiatingView.CardScreenConfig);
			CardScreenController.PerformAdditionalResourceLoadsAndSignalWhenDone(
				DeckEditorInstantiatingView.OnDeckEditorLoadedSignal);
			// Uses AddOnce, so only the first transition end marks the controller as fully loaded
			// and visible.
			DeckEditorInstantiatingView.OnTransitionFinishedSignal.AddOnce(CardScreenController
				.OnFullyLoadedAndVisible);

			DeckEditorInstantiatingView.OnScreenInteractiveSignal.AddListener(() =>
			{
				CardScreenController.OnScreenFocus(true);
			});
			DeckEditorInstantiatingView.OnScreenNotInteractiveSignal.AddListener(() =>
			{
				CardScreenController.OnScreenFocus(false);
			});

			DeckEditorInstantiatingView.OnDeckEditorLoadedSignal.AddListener(OnDeckEditorLoaded);
		}

		public override void OnRemove()
		{
			CardScreenController.OnRemove();
			CardScreenController = null;

			DeckEditorInstantiatingView.OnDeckEditorLoadedSignal.RemoveListener(OnDeckEditorLoaded);
		}

		private void OnDeckEditorLoaded()
		{
			TransitionEndSignal.Dispatch(UIBehaviorTransitionTrackerScreen.DeckBuilder, null);
		}
	}
}
