/*
 * Parameterless signal; it carries no data, only the event.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	public class IdentityChangedSignal : Signal
    {

    }
}
