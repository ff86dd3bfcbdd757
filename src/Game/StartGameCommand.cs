using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
    /// <summary>
    /// Starts the match set up before it and replays its first records; a match that could not be
    /// set up is not started.
    /// </summary>
    public class StartGameCommand : HeroesCommand
    {
        [Inject]
        public GameEngine Engine { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public ProcessHistorySignal ProcessHistorySignal { private get; set; }

        public override void Execute()
        {
            if (GameModel.GameState != GameState.Running)
            {
                CommandLogger.LogError("GAME", "The match was not set up, so it does not start.");
                Fail();
                return;
            }
            Engine.StartGame();
            ProcessHistorySignal.Dispatch();
        }
    }
}
