/*
 * Parameterless StrangeIoC signal type whose dispatch carries no data to listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class MinimizeAndroidAppSignal : Signal { }
}
