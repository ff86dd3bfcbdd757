using System;

namespace BravoNor.Common
{
	/// <summary>
	/// A message box with one button; MessageText and ButtonText are shown as given.
	/// </summary>
	public class GenericMessageBoxParameters
	{
		public string MessageText;
		public string ButtonText;
		public Action OnButtonTapped;
		public bool ShowBackground;
	}
}
