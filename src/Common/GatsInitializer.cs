/*
 * Starts GatsClient with keys from GatsKeyProvider, then polls on a coroutine until its
 * RefreshSignal fires or five seconds pass, and only then dispatches GatsAvailableSignal and
 * CompleteSignal. InitializeGatsCommand starts this work, and WaitForGatsCommand holds its command
 * sequence open until the Complete flag is set. Because of the timeout, completion is announced
 * even when no refresh ever arrives.
 */
using System.Collections;
using LanroNix.Utilities;
using BravoNor.Application;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Common
{
	public class GatsAvailableSignal : strange.extensions.signal.impl.Signal {}

	public class InitializeGatsCommand : TimedCommand
	{
		[Inject]
		public GatsInitializer GatsInitializer { private get; set; }

		protected override void OnExecute()
		{
			GatsInitializer.InitializeGats ();
		}
	}

	public class WaitForGatsCommand : TimedCommand
	{
		[Inject]
		public GatsInitializer GatsInitializer { private get; set; }
		
		protected override void OnExecute()
		{
			if (!GatsInitializer.IsComplete ())
			{
				// Retain holds the command open until Release. If initialization has already
				// finished, the command ends at once, since CompleteSignal will not fire again for
				// that run.
				Retain();
				GatsInitializer.CompleteSignal.AddListener (HandleGatsInitialized);
			}
		}

		private void HandleGatsInitialized()
		{
			GatsInitializer.CompleteSignal.RemoveListener (HandleGatsInitialized);
			Release ();
		}
	}

	public class GatsInitializer
	{
		[Inject]
		public GatsClientInterface GatsClient { private get; set; }

		[Inject]
		public TimerFactory TimerFactory { private get; set; }

		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }

		[Inject]
		public GatsKeyProvider GatsKeyProvider { private get; set; }

		[Inject]
		public GatsAvailableSignal GatsAvailableSignal { private get; set; }

		private const int TIMEOUT_IN_SECONDS = 5;

		private bool Refreshed;
		private bool Complete = false;

		public readonly strange.extensions.signal.impl.Signal CompleteSignal = new strange.extensions.signal.impl.Signal();

		public void InitializeGats()
		{
			Complete = false;
			Refreshed = false;

			// The listener is added before Initialize and Update so that a refresh raised during
			// those calls is still seen.
			GatsClient.RefreshSignal.AddListener (HandleRefreshed);

			GatsClient.Initialize (GatsKeyProvider);
			GatsClient.Update ();

			RoutineRunner.StartCoroutine(ReleaseAfterRefreshedOrTimout());
		}

		private IEnumerator ReleaseAfterRefreshedOrTimout()
		{
			ITimer timer = TimerFactory.GetTimer ();
			timer.Start (TIMEOUT_IN_SECONDS);

			// Checks every 0.03 seconds, so the five-second limit allows about 167 checks before
			// giving up.
			while (!Refreshed && !timer.TimeoutExceeded())
			{
				yield return new WaitForSeconds (0.03f);
			}

			GatsClient.RefreshSignal.RemoveListener (HandleRefreshed);

			GatsAvailableSignal.Dispatch ();

			// Complete is set only after GatsAvailableSignal, so listeners of that signal still
			// see IsComplete return false.
			Complete = true;
			CompleteSignal.Dispatch();
		}

		public bool IsComplete()
		{
			return Complete;
		}

		private void HandleRefreshed()
		{
			Refreshed = true;
		}
	}
}
