/*
 * Generic command that dispatches whichever signal of type T is injected for it, with no
 * arguments.
 */
using BravoNor.Application;

namespace BravoNor.Game
{
	public class DispatchSignalCommand<T> : HeroesCommand where T : strange.extensions.signal.impl.Signal
	{
		[Inject]
		public T SignalToDispatch { private get; set; }

		public override void Execute()
		{
			SignalToDispatch.Dispatch();
		}
	}
}
