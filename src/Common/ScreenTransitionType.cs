/*
 * String keys naming the transition view types, shared by the config table and view factory.
 */
namespace BravoNor.Common
{
	public class ScreenTransitionType
	{
		public const string FADE_TO_BLACK = "FadeToBlack";
		public const string FADE_TO_BLACK_WITH_LOADER = "FadeToBlackWithLoader";
		public const string VERSUS_SCREEN = "VersusScreen";
	}
}
