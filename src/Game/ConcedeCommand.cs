using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
    /// <summary>
    /// The local player gives the match up: the engine ends it as their loss and the board replays
    /// the records.
    /// </summary>
    public class ConcedeCommand : HeroesCommand
    {
        [Inject]
        public GameEngine Engine { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public ProcessHistorySignal ProcessHistorySignal { private get; set; }

        public override void Execute()
        {
            Engine.Concede(GameModel.LocalPlayerId);
            ProcessHistorySignal.Dispatch();
        }
    }
}
