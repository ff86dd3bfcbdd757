/*
 * Plays intro and outro transitions, each with its own completion signal, and reports whether
 * unused resources should be unloaded.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common {
	public interface ScreenTransitionView
	{
		Signal GetIntroCompleteSignal();

		Signal GetOutroCompleteSignal();

		void PlayIntro();

		void PlayOutro();

		bool ShouldUnloadUnusedResources();

		void DestroyGameObject();
	}
}
