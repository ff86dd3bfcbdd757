/*
 * Is given its view, owning view and config, loads extra resources and raises the supplied Signal
 * when done. It also receives calls for visibility, focus and removal.
 */
using strange.extensions.signal.impl;

namespace BravoNor.DeckEditor {
	public interface CardScreenController
	{
		void SetDeckEditorView(CardScreenView view, DeckEditorInstantiatingView owningView, CardScreenConfig config);

		void PerformAdditionalResourceLoadsAndSignalWhenDone(Signal onDeckEditorLoadedSignal);

		void OnFullyLoadedAndVisible();

		void OnScreenFocus(bool gainedFocus);

		void OnRemove();
	}
}
