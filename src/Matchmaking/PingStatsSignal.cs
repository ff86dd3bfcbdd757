/*
 * Carries a ping's PingStats from the pinger to whatever reports them.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Matchmaking
{
    public class PingStatsSignal : Signal<PingStats>
    {

    }
}
