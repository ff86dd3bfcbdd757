using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Carries the type of the outside account (authenticator) the player chose to log in with.
    /// </summary>
    public class SocialAccountSelectionSignal : Signal<string>
    {
    }
}
