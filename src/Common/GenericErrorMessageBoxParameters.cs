using System;

namespace BravoNor.Common
{
	/// <summary>
	/// An error message box; MessageText is a localisation key and OnDialogDismissed, when set, runs
	/// after the box is closed.
	/// </summary>
	public class GenericErrorMessageBoxParameters
	{
		public string AutomationId;
		public string MessageText;
		public Action OnDialogDismissed;
	}
}
