using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.UI;
using strange.extensions.context.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Screens.Common
{
	/// <summary>
	/// Keeps the screen stack, in push order, and the layer of each screen. Every operation changes
	/// the stack at once and queues one transition that destroys the removed screens, loads the new
	/// one under its own root and then shows it in its layer with the layer's fade.
	/// </summary>
	public class HeroesScreenLoader : ScreenLoader
	{
		private readonly ScreenStack Stack = new ScreenStack();
		private readonly ScreenGrid Grid = new ScreenGrid();
		private readonly Signal TransitionCompleteSignal = new Signal();
		private readonly Signal TransitionIntroCompleteSignal = new Signal();

		[Inject]
		public ScreenTransitionFactory TransitionFactory { private get; set; }

		[Inject]
		public ScreenTransitionQueue TransitionQueue { private get; set; }

		[Inject]
		public ScreenTransitionViewFactory TransitionViewFactory { private get; set; }

		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }

		[Inject]
		public ObjectLifecycleManager ObjectLifecycleManager { private get; set; }

		[Inject]
		public AddScreenToLayerSignal AddScreenToLayerSignal { private get; set; }

		[Inject]
		public SetFadeStateSignal SetFadeStateSignal { private get; set; }

		[Inject]
		public ScreenLoadedSignal ScreenLoadedSignal { private get; set; }

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject ContextView { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		public Signal OnTransitionCompleteSignal
		{
			get { return TransitionCompleteSignal; }
		}

		public Signal OnTransitionIntroCompleteSignal
		{
			get { return TransitionIntroCompleteSignal; }
		}

		public ScreenRequest GetTopScreen()
		{
			return Stack.TryPeekScreenStack();
		}

		public ScreenGrid GetScreenGrid()
		{
			return Grid;
		}

		public void DisableInteractionOnTopScreen()
		{
			ScreenRequest top = GetTopScreen();
			if (top != null)
			{
				top.SetIsInteractive(false);
			}
		}

		public void OverlayScreenAsync(LoadableScreen loadableScreen)
		{
			PopThenShow(GetTopScreen(), new List<ScreenRequest>(), loadableScreen, true, ScreenLoadingStrategy.Mode.Async);
		}

		public void OverlayScreenBlocking(LoadableScreen loadableScreen)
		{
			PopThenShow(GetTopScreen(), new List<ScreenRequest>(), loadableScreen, true, ScreenLoadingStrategy.Mode.Blocking);
		}

		/// <summary>
		/// The new screen takes the old one's place in its layer; the old one is destroyed.
		/// </summary>
		public void ReplaceScreenAsync(LoadableScreen loadableScreen)
		{
			ScreenRequest current = GetTopScreen();
			ScreenRequest next = Place(loadableScreen, false);
			List<ScreenRequest> removed = current == null ? new List<ScreenRequest>() : new List<ScreenRequest> { current };
			StartTransition(current, next, removed, Remove(removed), ScreenLoadingStrategy.Mode.Async);
		}

		/// <summary>
		/// The old screen stays on the stack, hidden under the new one in the same layer, and comes
		/// back when the new one is popped.
		/// </summary>
		public void ReplaceScreenAndMaintainAsync(LoadableScreen loadableScreen)
		{
			PopThenShow(GetTopScreen(), new List<ScreenRequest>(), loadableScreen, false, ScreenLoadingStrategy.Mode.Async);
		}

		public void PopScreen()
		{
			ScreenRequest current = GetTopScreen();
			if (current == null)
			{
				Logger.LogWarning(LogChannels.SCREEN_LOADER, "PopScreen with no screen on the stack");
				return;
			}
			Unwind(current, Stack.PopCount(1));
		}

		/// <summary>
		/// Removes the named screen wherever it is on the stack; the screens above it stay.
		/// </summary>
		public void PopScreenByName(string screenName)
		{
			ScreenRequest screen = Stack.FindScreen(screenName);
			if (screen == null)
			{
				Logger.LogWarning(LogChannels.SCREEN_LOADER, "PopScreenByName found no screen " + screenName);
				return;
			}
			Unwind(GetTopScreen(), new List<ScreenRequest> { screen });
		}

		public void PopToScreen(string screenName)
		{
			ScreenRequest current = GetTopScreen();
			Unwind(current, PopTo(screenName));
		}

		public void PopToScreenThenPushAndMaintainAsync(string nextScreenName, LoadableScreen loadableScreen)
		{
			ScreenRequest current = GetTopScreen();
			PopThenShow(current, PopTo(nextScreenName), loadableScreen, true, ScreenLoadingStrategy.Mode.Async);
		}

		public void PopToScreenThenReplaceAndMaintainAsync(string nextScreenName, LoadableScreen loadableScreen)
		{
			ScreenRequest current = GetTopScreen();
			PopThenShow(current, PopTo(nextScreenName), loadableScreen, false, ScreenLoadingStrategy.Mode.Async);
		}

		public void PopAllAndShow(LoadableScreen request)
		{
			ScreenRequest current = GetTopScreen();
			PopThenShow(current, Stack.PopCount(Stack.Count), request, true, ScreenLoadingStrategy.Mode.Async);
		}

		/// <summary>
		/// Pops the screens above the named one, top first. When the name is not on the stack nothing
		/// is popped.
		/// </summary>
		private List<ScreenRequest> PopTo(string screenName)
		{
			if (Stack.FindScreen(screenName) == null)
			{
				Logger.LogWarning(LogChannels.SCREEN_LOADER, "No screen " + screenName + " on the stack to pop to");
				return new List<ScreenRequest>();
			}
			return Stack.PopTo(screenName);
		}

		private void Unwind(ScreenRequest current, List<ScreenRequest> removed)
		{
			List<ScreenPopResult> results = Remove(removed);
			StartTransition(current, GetTopScreen(), removed, results, ScreenLoadingStrategy.Mode.AlreadyLoaded);
		}

		private void PopThenShow(ScreenRequest current, List<ScreenRequest> removed, LoadableScreen loadableScreen, bool onNewLayer, ScreenLoadingStrategy.Mode loadMode)
		{
			List<ScreenPopResult> results = Remove(removed);
			StartTransition(current, Place(loadableScreen, onNewLayer), removed, results, loadMode);
		}

		private ScreenRequest Place(LoadableScreen loadableScreen, bool onNewLayer)
		{
			ScreenRequest screen = new ScreenRequest(loadableScreen, ContextView);
			if (onNewLayer)
			{
				Grid.AddLayer(screen);
			}
			else
			{
				Grid.AddToTopLayer(screen);
			}
			Stack.Push(screen);
			return screen;
		}

		/// <summary>
		/// Takes the screens off the stack, where they may already be popped, and out of their
		/// layers.
		/// </summary>
		private List<ScreenPopResult> Remove(List<ScreenRequest> screens)
		{
			List<ScreenPopResult> results = new List<ScreenPopResult>();
			foreach (ScreenRequest screen in screens)
			{
				Stack.Remove(screen);
				results.Add(Grid.Remove(screen));
			}
			return results;
		}

		private void StartTransition(ScreenRequest current, ScreenRequest next, List<ScreenRequest> removed, List<ScreenPopResult> results, ScreenLoadingStrategy.Mode loadMode)
		{
			ScreenLoadingStrategy strategy = new ScreenLoadingStrategy(loadMode, RoutineRunner);
			strategy.LoadStrategyFinishedSignal.AddListener(() => ShowInLayers(next, results));
			ScreenTransition transition = TransitionFactory.CreateTransition(current, next, strategy, new ScreenDestroyer(removed, ObjectLifecycleManager));
			transition.NextScreenLoadedSignal.AddListener(ScreenLoadedSignal.Dispatch);
			transition.OnIntroComplete.AddListener(TransitionIntroCompleteSignal.Dispatch);
			transition.OnComplete.AddListener(TransitionCompleteSignal.Dispatch);
			TransitionQueue.Enqueue(transition);
		}

		/// <summary>
		/// Clears the fades of the layers that went, then shows the next screen in its layer, as the
		/// layer's only visible screen, with the fade its config asks for.
		/// </summary>
		private void ShowInLayers(ScreenRequest next, List<ScreenPopResult> results)
		{
			foreach (ScreenPopResult result in results)
			{
				if (result.WasLayerRemoved)
				{
					SetFadeStateSignal.Dispatch(new FadeStateValues { IsFaded = false, Layer = result.LayerIndex });
				}
			}
			int layer = Grid.GetLayerIndex(next);
			// A screen placed on top since this transition was queued is shown by its own transition, not hidden here.
			if (next == null || layer < 0 || next != GetTopScreen())
			{
				return;
			}
			foreach (ScreenRequest screen in Grid.GetLayer(layer).ScreenRequests)
			{
				screen.RootGameObject.SetActive(screen == next);
			}
			AddScreenToLayerSignal.Dispatch(new ScreenToLayerValues { Screen = next.RootGameObject, Layer = layer });
			ScreenConfig config = next.Request.ScreenConfig;
			bool useFade = config != null && config.UseFade;
			SetFadeStateSignal.Dispatch(new FadeStateValues
			{
				IsFaded = useFade,
				Layer = layer,
				FadeAlpha = useFade ? config.GetFadeAlpha() : 0f,
				ToBackdrop = next.RootGameObject
			});
			TransitionViewFactory.LoadSpecializedTransitions(next.Name);
		}
	}
}
