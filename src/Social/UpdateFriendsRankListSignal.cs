/*
 * Declares two parameterless signals: one requests a friends rank list update, and the other
 * announces that the update has finished.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class UpdateFriendsRankListSignal : Signal {}

    public class OnUpdateFriendsRankListCompleteSignal : Signal {}
}
