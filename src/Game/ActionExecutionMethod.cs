/*
 * Lists three execution methods: TightLoop (0), Coroutine (1) and Thread (2).
 */
namespace BravoNor.Game {
	public enum ActionExecutionMethod
	{
		TightLoop,
		Coroutine,
		Thread
	}
}
