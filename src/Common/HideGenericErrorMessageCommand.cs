/*
 * Pops the top screen from ScreenLoader, then invokes the OnDialogDismissed callback from the
 * injected parameters if one was set.
 */
using BravoNor.Application;

namespace BravoNor.Common
{
	public class HideGenericErrorMessageCommand : HeroesCommand
	{
		[Inject]
		public ScreenLoader ScreenLoader{ private get; set; }

		[Inject]
		public GenericErrorMessageBoxParameters Parameters{ private get; set; }
	
		public override void Execute()
		{
			ScreenLoader.PopScreen ();
			if (Parameters.OnDialogDismissed != null)
			{
				Parameters.OnDialogDismissed.Invoke ();
			}
		}
	}
}
