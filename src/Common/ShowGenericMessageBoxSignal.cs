/*
 * Carries the parameters of the one-button generic message box.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowGenericMessageBoxSignal : Signal<GenericMessageBoxParameters> {}
}
