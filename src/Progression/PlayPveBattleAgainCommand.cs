using BravoNor.Application;
using BravoNor.Game;
using BravoNor.ProgressionScreen;

namespace BravoNor.Progression
{
    /// <summary>
    /// Plays the battle just lost again; in the FTUE that is its current battle.
    /// </summary>
    public class PlayPveBattleAgainCommand : HeroesCommand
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
            ShowWhatsAfterProgressionScreenSignal.Dispatch(GameConfig.ProgressionNode);
        }
    }
}
