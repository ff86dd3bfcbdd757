using BravoNor.Application;

namespace BravoNor.Game
{
    /// <summary>
    /// Replays the new records; once the board has shown them, the queue reports it is empty.
    /// </summary>
    public class ProcessHistoryCommand : HeroesCommand
    {
        [Inject]
        public HistoryProcessor HistoryProcessor { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        public override void Execute()
        {
            HistoryProcessor.ProcessHistory();
            AnimationQueue.NotifyWhenEmpty();
        }
    }
}
