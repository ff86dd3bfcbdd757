/*
 * Declares the signal for waiting on a disconnected opponent, and a command that only logs a debug
 * message on the PVP channel when run.
 */
using BravoNor.Application;
using BravoNor.Engine;
using strange.extensions.signal.impl;
using BravoNor.Game;

namespace BravoNor.Game
{
    public class WaitForDisconnectedOpponentSignal : Signal { }

    public class WaitForDisconnectedOpponentCommand : HeroesCommand
    {
        [Inject] public ChannelLogger Logger { private get; set; }

        public override void Execute()
        {
           Logger.LogDebug("PVP", "Start Waiting For Disconnected Opponent");
        }
    }
}
