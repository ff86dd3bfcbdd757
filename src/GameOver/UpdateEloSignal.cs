using BravoNor.Core.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Updates the player's rating with the result of the match just played.
    /// </summary>
    public class UpdateEloSignal : Signal<MatchResult>
    {
    }
}
