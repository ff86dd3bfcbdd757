using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
    /// <summary>
    /// Lets the players be asked for their moves only when the board shows the whole history: the
    /// replay is not paused (by a tutorial step) nor behind, and the match is running.
    /// </summary>
    public class CheckHistoryProcessedCommand : HeroesCommand
    {
        [Inject]
        public HistoryProcessorModel HistoryModel { private get; set; }

        [Inject]
        public History History { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        public override void Execute()
        {
            if (!HistoryModel.CanProcess() || HistoryModel.CurrentPositionInHistory < History.GetRecords().Count
                || GameModel.GameState != GameState.Running)
            {
                Fail();
            }
        }
    }
}
