/*
 * Parameterless signal raised when the feature-unlock toast is dismissed.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
    public class FeatureUnlockToastScreenDismissedSignal : Signal
    {
    }
}
