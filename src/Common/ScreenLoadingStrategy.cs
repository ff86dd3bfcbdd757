using System;
using BravoNor.Engine.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	/// <summary>
	/// How a transition brings in its next screen: loaded over several frames, loaded at once, or
	/// already loaded (a screen uncovered by a pop).
	/// </summary>
	public class ScreenLoadingStrategy
	{
		public enum Mode
		{
			Async,
			Blocking,
			AlreadyLoaded
		}

		/// <summary>
		/// Dispatched after the next screen is loaded and before the transition's outro.
		/// </summary>
		public readonly Signal LoadStrategyFinishedSignal = new Signal();

		private readonly Mode LoadMode;
		private readonly IRoutineRunner RoutineRunner;

		public ScreenLoadingStrategy(Mode loadMode, IRoutineRunner routineRunner)
		{
			LoadMode = loadMode;
			RoutineRunner = routineRunner;
		}

		/// <summary>
		/// onLoaded runs once the screen reports it is ready.
		/// </summary>
		public void Load(ScreenRequest screen, ResourceInstantiator resourceInstantiator, Action onLoaded)
		{
			if (screen == null || LoadMode == Mode.AlreadyLoaded)
			{
				onLoaded();
			}
			else if (LoadMode == Mode.Blocking)
			{
				screen.Request.GetScreenReadySignal().AddOnce(onLoaded);
				screen.Request.LoadScreenBlocking(resourceInstantiator, screen.RootGameObject);
			}
			else
			{
				RoutineRunner.StartCoroutine(screen.Request.LoadScreenAsync(resourceInstantiator, screen.RootGameObject, onLoaded));
			}
		}

		public void DispatchLoadStrategyFinishedSignal()
		{
			LoadStrategyFinishedSignal.Dispatch();
		}

		public override string ToString()
		{
			return LoadMode.ToString();
		}
	}
}
