/*
 * Queues actions from any thread and runs them on a coroutine, which Unity drives from the main
 * thread. InitializeMainThreadActionRouterCommand starts that coroutine; actions routed before
 * then wait in the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using UnityEngine;

namespace BravoNor.Common
{
	public class InitializeMainThreadActionRouterCommand : HeroesCommand
	{
		[Inject]
		public IActionRouter MainThreadActionRouter { private get; set; }
		
		public override void Execute()
		{
			MainThreadActionRouter.Initialize();
		}
	}

	public class MainThreadActionRouter : IActionRouter
	{
		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }

		private readonly List<Action> WaitingActionList = new List<Action>();
		
		public virtual void Initialize()
		{
			RoutineRunner.StartCoroutine (MainThreadListenerDispatcher ());
		}

		public virtual void RouteActionToMainThread(Action mainThreadAction)
		{
			// The lock guards the list so that adds from worker threads and removals by the
			// coroutine do not overlap.
			lock (WaitingActionList)
			{
				WaitingActionList.Add(mainThreadAction);
			}
		}

		private IEnumerator MainThreadListenerDispatcher()
		{
			while (true)
			{
				Action actionToExecute = null;

				lock (WaitingActionList)
				{
					if (WaitingActionList.Count > 0)
					{
						actionToExecute = WaitingActionList[0];
						WaitingActionList.RemoveAt(0);
					}
				}
				
				if (actionToExecute != null)
				{
					// At most one action runs per frame, and it runs outside the lock so producers
					// are not blocked while it executes. A burst of ten actions therefore takes
					// ten frames.
					actionToExecute();
				}

				yield return null;
			}
		}
	}
}
