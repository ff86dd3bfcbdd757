/*
 * Declares a StrangeIoC signal with no payload, so its listeners receive no arguments.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace BravoNor
{
    public class ShowPreviousLevelSignal : Signal {}
}
