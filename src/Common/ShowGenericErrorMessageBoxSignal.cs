/*
 * Carries the parameters of a generic error message box.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowGenericErrorMessageBoxSignal : Signal<GenericErrorMessageBoxParameters> {}
}
