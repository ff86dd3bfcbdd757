/*
 * Carries the parameters of the generic yes/no message box.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowGenericYesNoMessageBoxSignal : Signal<GenericYesNoMessageBoxParameters> {}
}
