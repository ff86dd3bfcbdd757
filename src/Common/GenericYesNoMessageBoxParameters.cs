using System;
using BravoNor.Social;

namespace BravoNor.Common
{
	/// <summary>
	/// A message box asking yes or no. The texts are localisation keys; MessageBoxName names its
	/// screen.
	/// </summary>
	public class GenericYesNoMessageBoxParameters
	{
		public string MessageText;
		public string YesButtonText;
		public string NoButtonText;
		public Action OnYesButtonTapped;
		public Action OnNoButtonTapped;
		public string MessageBoxName;
		public HeroesPresenceKey Presence;
	}
}
