/*
 * Defers work passed in as an Action, a CoroutineMethod or a raw IEnumerator coroutine.
 */
using System;
using System.Collections;

namespace BravoNor.Common
{
	public interface AsyncScheduler
	{
		void ScheduleAction(Action action);

		void ScheduleCoroutine(CoroutineMethod coroutineMethod);

		void ScheduleCoroutine(IEnumerator coroutine);
	}
}
