using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Dispatched when the feature toggles have been (re)initialized.
    /// </summary>
    public class FeatureTogglesLoadedSignal : Signal
    {
    }
}
