using BravoNor.Application;
using BravoNor.HeroSelect;

namespace BravoNor.ProgressionScreen
{
    /// <summary>
    /// Starts the battle picked on the map with the hero and deck chosen for it: the deck is
    /// finalized, then the match type's next screen opens (the versus screen, or matchmaking).
    /// </summary>
    public class StartSelectedNodeCommand : HeroesCommand
    {
        [Inject]
        public FinalizeDeckSignal FinalizeDeckSignal { private get; set; }

        [Inject]
        public GameTypeSignalDecider SignalDecider { private get; set; }

        public override void Execute()
        {
            FinalizeDeckSignal.Dispatch();
            SignalDecider.Decide().Dispatch();
        }
    }
}
