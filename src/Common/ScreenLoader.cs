/*
 * Manages screens as a stack-like set. Callers overlay or replace LoadableScreens, pop from the
 * top, by name or down to a name, and listen on two strange signals for transitions.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public interface ScreenLoader
	{
		ScreenRequest GetTopScreen();

		void DisableInteractionOnTopScreen();

		void OverlayScreenAsync(LoadableScreen loadableScreen);

		void OverlayScreenBlocking(LoadableScreen loadableScreen);

		void ReplaceScreenAsync(LoadableScreen loadableScreen);

		void ReplaceScreenAndMaintainAsync(LoadableScreen loadableScreen);

		void PopScreen();

		void PopScreenByName(string screenName);

		void PopToScreen(string screenName);

		/// <summary>
		/// Popping and then pushing or replacing happen in a single call, so callers do not have to
		/// sequence the two steps themselves.
		/// </summary>
		void PopToScreenThenPushAndMaintainAsync(string nextScreenName, LoadableScreen loadableScreen);

		void PopToScreenThenReplaceAndMaintainAsync(string nextScreenName, LoadableScreen loadableScreen);

		void PopAllAndShow(LoadableScreen request);

		ScreenGrid GetScreenGrid();

		Signal OnTransitionCompleteSignal { get; }

		Signal OnTransitionIntroCompleteSignal { get; }
	}
}
