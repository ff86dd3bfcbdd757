/*
 * Runs screen transitions one at a time in arrival order. Enqueue adds a transition and starts it
 * only if none is running. When the running transition fires OnComplete, its listener is removed
 * and the next queued transition starts.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Common
{
	public class ScreenTransitionQueue
	{
		private ScreenTransition CurrentTransition;
		private readonly Queue<ScreenTransition> Transitions = new Queue<ScreenTransition>();

		[Inject]
        public ChannelLogger Logger  { private get; set; }

		public ScreenTransitionQueue() { }

		public virtual void Enqueue(ScreenTransition transition)
		{
			Transitions.Enqueue(transition);
			PlayNextTransition();
		}

		public bool IsTransitionActive()
		{
			return CurrentTransition != null;
		}

		[System.Diagnostics.Conditional("DEBUG")]
		private void LogTransition(ScreenTransition transition)
		{
			Logger.LogDebug (LogChannels.SCREEN_LOADER, transition.ToString);
		}

		private void PlayNextTransition()
		{
			bool canPlayNextTransition = CanPlayNextTransition();
			if(canPlayNextTransition)
			{
				CurrentTransition = Transitions.Dequeue();
				CurrentTransition.OnComplete.AddListener(HandleTransitionComplete);
				CurrentTransition.Start();
			}
		}

		private bool CanPlayNextTransition()
		{
			return CurrentTransition == null && Transitions.Count > 0;
		}

		private void HandleTransitionComplete()
		{
			CurrentTransition.OnComplete.RemoveListener(HandleTransitionComplete);
			// Cleared before PlayNextTransition so that CanPlayNextTransition sees no active
			// transition and can dequeue the next one.
			CurrentTransition = null;
			PlayNextTransition();
		}
	}
}
