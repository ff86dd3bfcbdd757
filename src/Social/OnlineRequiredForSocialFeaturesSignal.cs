using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Signal with no payload that asks for the online-required screen for social features.
    /// </summary>
    public class OnlineRequiredForSocialFeaturesSignal : Signal
    {
    }
}
