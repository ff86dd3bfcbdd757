/*
 * Drives one screen change in stages. Start makes the current screen non-interactive and plays the
 * view's intro. When the intro ends, old screens are destroyed, unused assets may be unloaded, and
 * the load strategy loads the next screen, which is then announced and given a locked copy of its
 * top HUD config while the outro plays. After the outro, a specialized view may be unloaded, the
 * real HUD config is applied and OnOutroComplete then OnComplete fire. LoadStrategy and
 * ScreenDestroyer must be set before Start, because the intro handler and the load step use them
 * without null checks.
 */
using System;
using System.Collections;
using BravoNor.AutomationServer;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using strange.extensions.signal.impl;
using BravoNor.UI;

namespace BravoNor.Common
{
	public class ScreenTransition
	{
		private readonly ResourceInstantiator ResourceLoader;
		private readonly GenericSoundSignal SoundSignal;
		private readonly ApplyTopHudConfigSignal ApplyTopHudConfigSignal;
		private readonly ScreenTransitionView View;
		private readonly AutomationTimeRecorder TimeRecorder;
		private readonly IRoutineRunner RoutineRunner;
		private readonly ScreenTransitionViewFactory ViewFactory;
		/// <summary>
		/// Fires right after the load request is issued, not after loading ends; if a strategy
		/// calls back before Load returns, the next screen is already shown when this fires.
		/// </summary>
		public readonly Signal OnIntroComplete = new Signal();
		public readonly ScreenLoadedSignal NextScreenLoadedSignal = new ScreenLoadedSignal();
		public readonly Signal OnOutroComplete = new Signal();
		public readonly Signal OnComplete = new Signal();

		public ScreenDestroyer ScreenDestroyer;
		public ScreenRequest NextScreen;
		public ScreenLoadingStrategy LoadStrategy;
		public ScreenRequest CurrentScreen;
		private float StartTime;

		public ScreenTransition(ScreenTransitionView view, ResourceInstantiator resourceLoader, GenericSoundSignal soundSignal, ApplyTopHudConfigSignal applyHudConfigSignal, ScreenRequest nextScreenRequest, ScreenRequest currentScreenRequest, AutomationTimeRecorder timeRecorder, IRoutineRunner routineRunner, ScreenTransitionViewFactory viewFactory)
		{
			View = view;
			ResourceLoader = resourceLoader;
			ApplyTopHudConfigSignal = applyHudConfigSignal;
			SoundSignal = soundSignal;
			NextScreen = nextScreenRequest;
			CurrentScreen = currentScreenRequest;
			TimeRecorder = timeRecorder;
			RoutineRunner = routineRunner;
			ViewFactory = viewFactory;
		}

		public void Start()
		{
			// Captured first so that RecordTransitionTime at the end covers intro, load and outro
			// together.
			StartTime = TimeRecorder.GetCurrentTime();
			DisableTopScreen();
			// The listener is attached before PlayIntro, so a view that signals completion from
			// inside PlayIntro is still heard.
			View.GetIntroCompleteSignal().AddListener(HandleIntroComplete);
			View.PlayIntro();
		}

		private void DisableTopScreen()
		{
			if(CurrentScreen != null)
			{
				CurrentScreen.SetIsInteractive(false);
			}
		}

		private void HandleIntroComplete()
		{
			ScreenDestroyer.DestroyOldScreens();
			if(View.ShouldUnloadUnusedResources())
			{
				RoutineRunner.StartCoroutine(UnloadResourcesAndLoadNextScene());
			}
			else
			{
				LoadNextScene();
			}
		}

		private IEnumerator UnloadResourcesAndLoadNextScene()
		{
			// Yields one frame before unloading assets; the next screen is requested only after
			// the unload finishes.
			yield return null;
			yield return ResourceLoader.UnloadUnusedAssets();
			LoadNextScene();
		}

		private void LoadNextScene()
		{
			LoadStrategy.Load(NextScreen, ResourceLoader, HandleScreenLoaded);
			OnIntroComplete.Dispatch();
		}

		private void HandleScreenLoaded()
		{
			// NextScreen may be null, since the factory maps a null request to "Background". Then
			// no loaded signal, sound or HUD change happens and only the outro plays.
			if(NextScreen != null)
			{
				NextScreenLoadedSignal.Dispatch(NextScreen);
			}
			LoadStrategy.DispatchLoadStrategyFinishedSignal();
			ShowNextScreen();
		}

		private void ShowNextScreen()
		{
			if(NextScreen != null)
			{
				DispatchSoundEventForScreenLoaded(NextScreen);
				// Interactivity follows the request's own flag, but HUD actions stay blocked by
				// the copied config until EnableTopHud applies the original after the outro.
				NextScreen.SetIsInteractive(NextScreen.Request.IsShouldBeInteractive());
				ShowNextTopHudNotInteractive();
			}

			View.GetOutroCompleteSignal().AddListener(HandleOutroComplete);
			View.PlayOutro();
		}

		private void ShowNextTopHudNotInteractive()
		{
            // Show the Top HUD for the next screen request, but don't allow player prematurely click available actions
            TopHudConfig nextTopHudConfig = GetNextScreenTopHudConfig();
            if (nextTopHudConfig != null)
            {
                // The config is cloned so that the original, which EnableTopHud later applies
                // unchanged, keeps its own DisallowInteraction value.
                TopHudConfig dissallowInteractionTopHudConfig = TopHudConfig.CloneHudConfig(nextTopHudConfig);
                dissallowInteractionTopHudConfig.DisallowInteraction = true;
                ApplyTopHudConfigSignal.Dispatch(dissallowInteractionTopHudConfig);
            }
		}

		private void DispatchSoundEventForScreenLoaded(ScreenRequest screen)
		{
			// A screen named "Game" yields the event "Play_ScreenLoaded_Game".
			GenericSoundData data = new GenericSoundData("Play_ScreenLoaded_" + screen.Name);
			SoundSignal.Dispatch(data);
		}

		private TopHudConfig GetNextScreenTopHudConfig()
		{
			if (NextScreen != null && NextScreen.Request != null && NextScreen.Request.ScreenConfig != null)
			{
				return NextScreen.Request.ScreenConfig.HudConfig;
			}
			return null;
		}

		private void HandleOutroComplete()
		{
			// Both listeners are removed because GetView hands out the same view instance for a
			// type, and this finished transition must not react when that view is used again.
			View.GetOutroCompleteSignal().RemoveListener(HandleOutroComplete);
			View.GetIntroCompleteSignal().RemoveListener(HandleIntroComplete);
			RoutineRunner.StartCoroutine(UnloadResourcesAndShowNextScene());
		}

		private IEnumerator UnloadResourcesAndShowNextScene()
        {
			// Null screens become empty names, which have no entry in the specialized map, so
			// nothing is unloaded for them.
			string currentScreenName = (CurrentScreen == null) ? string.Empty : CurrentScreen.Name;
			string nextScreenName = (NextScreen == null) ? string.Empty : NextScreen.Name;
			// The specialized view is released only when the destroyer holds the current screen,
			// that is, when that screen is being removed.
			if(ScreenDestroyer.Contains(CurrentScreen))
			{
				yield return ViewFactory.UnloadSpecializedTransitions(currentScreenName, nextScreenName);
			}
			ShowNextScene();
		}

		private void ShowNextScene()
		{
			EnableTopHud();
			if(NextScreen != null)
			{
				NextScreen.Request.OnScreenTransitionComplete();
			}
			// The queue listens to OnComplete and starts the next queued transition synchronously,
			// so RecordTransitionTime below runs after that next transition's Start.
			OnOutroComplete.Dispatch();
			OnComplete.Dispatch();
			TimeRecorder.RecordTransitionTime(NextScreen, StartTime);
		}

		private void EnableTopHud()
		{
			TopHudConfig nextTopHudConfig = GetNextScreenTopHudConfig();
			if(nextTopHudConfig != null)
			{
				ApplyTopHudConfigSignal.Dispatch(nextTopHudConfig);
			}
		}

		public override string ToString()
		{
			return string.Format("Prev: {0}, Next {1}, Strategy {2}, Destroyer {3}", CurrentScreen, NextScreen, LoadStrategy, ScreenDestroyer);
		}
	}
}
