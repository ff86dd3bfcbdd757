/*
 * A strange signal whose single payload is a ScreenRequest.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ScreenLoadedSignal : Signal<ScreenRequest> {}
}
