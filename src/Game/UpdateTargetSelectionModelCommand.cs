/*
 * Writes the current primary target into TargetSelectionModel.CardId. It uses the target from
 * GameStateUtils while the input state is selecting a triggered effect's secondary target, and -1
 * in every other state.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Game;

namespace BravoNor.Game
{
    public class UpdateTargetSelectionModelCommand : HeroesCommand
    {
        [Inject] public GameInputState GameInputState { private get; set; }
        [Inject] public GameStateUtils GameStateUtils { private get; set; }
        [Inject] public TargetSelectionModel TargetSelectionModel { private get; set; }

        public override void Execute()
        {
            TargetSelectionModel.CardId = GetCurrentPrimaryTargetId();
        }

        private int GetCurrentPrimaryTargetId()
        {
            if (GameInputState == GameInputState.SelectTriggeredEffectSecondaryTarget)
            {
                return GameStateUtils.GetCurrentPrimaryTarget();
            }

            return -1;
        }
    }
}
