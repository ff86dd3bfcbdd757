/*
 * Declares the matchmaking signals; the error and waiting signals carry a string payload, while
 * start, complete and dismissed carry none.
 */
using System;
using strange.extensions.signal.impl;

namespace BravoNor.Matchmaking
{
    public class MatchmakingStartSignal : Signal
    {

    }

    public class MatchmakingErrorSignal : Signal<String>
    {

    }

    public class MatchmakingCompleteSignal : Signal
    {

    }

    public class MatchmakingDismissedSignal : Signal
    {

    }

    public class MatchMakingWaitingSignal : Signal<String>
    {

    }
}
