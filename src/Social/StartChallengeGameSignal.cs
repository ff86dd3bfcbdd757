using AntFarm;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Carries a friend challenge that is ready for play.
    /// </summary>
    public class StartChallengeGameSignal : Signal<ChallengeState>
    {
    }
}
