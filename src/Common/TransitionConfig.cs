/*
 * One row of the transition table. Matches is true only when both names are equal, using C#'s
 * ordinal, case-sensitive string equality, so "landingscreen" does not match "LandingScreen".
 */
namespace BravoNor.Common
{
	public class TransitionConfig
	{
		public string CurrentScreen;
		public string NextScreen;
		public string ViewType;

		public TransitionConfig(string currentScreen, string nextScreen, string viewType)
		{
			CurrentScreen = currentScreen;
			NextScreen = nextScreen;
			ViewType = viewType;
		}

		public bool Matches(string currentScreen, string nextScreen)
		{
			return CurrentScreen == currentScreen && NextScreen == nextScreen;
		}
	}
}
