using BravoNor.Application;
using BravoNor.Game;
using BravoNor.ProgressionScreen;

namespace BravoNor.Progression
{
    /// <summary>
    /// Plays on after a won battle: the FTUE goes straight into its next battle, a campaign to the
    /// battle after the one just played.
    /// </summary>
    public class PlayNextBattleCommand : HeroesCommand
    {
        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public ShowGameSignal ShowGameSignal { private get; set; }

        [Inject]
        public ShowWhatsAfterProgressionScreenSignal ShowWhatsAfterProgressionScreenSignal { private get; set; }

        public override void Execute()
        {
            if (ProgressionUtility.InFtueProgression())
            {
                ProgressionUtility.SetGameConfigWithFtueProgression();
                ShowGameSignal.Dispatch();
                return;
            }
            ShowWhatsAfterProgressionScreenSignal.Dispatch(NodeToPlay(GameConfig.ProgressionNode));
        }

        protected virtual ProgressionNode NodeToPlay(ProgressionNode played)
        {
            return ProgressionUtility.GetNextProgressionNode(played);
        }
    }
}
