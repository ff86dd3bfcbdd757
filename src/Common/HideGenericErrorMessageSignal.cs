/*
 * A signal dispatched with one GenericErrorMessageBoxParameters argument.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    public class HideGenericErrorMessageSignal : Signal<GenericErrorMessageBoxParameters> { }
}
