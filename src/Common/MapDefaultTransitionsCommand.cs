/*
 * Command that has the injected view factory instantiate and register the default screen
 * transition views when it executes.
 */
using BravoNor.Application;

namespace BravoNor.Common
{
	public class MapDefaultTransitionsCommand : TimedCommand
	{
		[Inject]
		public ScreenTransitionViewFactory ScreenTransitionViewFactory { private get; set; }

		public MapDefaultTransitionsCommand()
		{
		}

		protected override void OnExecute()
		{
			ScreenTransitionViewFactory.MapDefaultTransitions();
		}
	}
}
