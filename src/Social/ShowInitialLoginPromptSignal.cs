using System;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Carries what to do once the player chose to play.
    /// </summary>
    public class ShowInitialLoginPromptSignal : Signal<Action>
    {
    }
}
