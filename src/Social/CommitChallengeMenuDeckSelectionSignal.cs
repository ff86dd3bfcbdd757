/*
 * Its payload is the deck-selection model that the commit command injects as input.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class CommitChallengeMenuDeckSelectionSignal : Signal<HeroesChallengeMenuDeckSelectionModel> { }
}
