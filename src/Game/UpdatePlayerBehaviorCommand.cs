/*
 * Lets the right player behavior respond to the effect at the head of the EffectCollection. A
 * mulligan-phase effect goes to both the plant and zombie behaviors. Any other effect goes to the
 * behavior matching its target entity's faction component. Nothing happens when there is no effect
 * or the target entity is not found.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Game;

namespace BravoNor.Game
{
    public class UpdatePlayerBehaviorCommand : HeroesCommand
    {
        [Inject(PlayerBehaviorKeys.Plants)] public PlayerBehavior PlantBehavior { private get; set; }
        [Inject(PlayerBehaviorKeys.Zombies)] public PlayerBehavior ZombieBehavior { private get; set; }
        [Inject] public EffectCollection Effects { private get; set; }
        [Inject] public EntityModel Model { private get; set; }

        public override void Execute()
        {
            // Peek leaves the effect in the collection; this command only reacts to it.
            Effect blockingEffect = Effects.Peek();

            if (blockingEffect == null)
            {
                return;
            }

            if (IsSimultaneousTurn(blockingEffect))
            {
                UpdateAllPlayers(blockingEffect);
                return;
            }

            Entity playerEntity = Model.GetEntityById(blockingEffect.TargetId);

            if (playerEntity == null)
            {
                return;
            }

            UpdateBehaviorForPlayer(blockingEffect, playerEntity);
        }

        private static bool IsSimultaneousTurn(Effect blockingEffect)
        {
            return blockingEffect is MulliganPhaseBlockingEffect;
        }

        private void UpdateAllPlayers(Effect blockingEffect)
        {
            PlantBehavior.RespondToBlockingEffect(blockingEffect);
            ZombieBehavior.RespondToBlockingEffect(blockingEffect);
        }

        /// <summary>
        /// An entity with neither Plants nor Zombies gets no response, and one with Plants is never
        /// passed to the zombie behavior.
        /// </summary>
        private void UpdateBehaviorForPlayer(Effect blockingEffect, Entity playerEntity)
        {
            if (playerEntity.HasComponent<Plants>())
            {
                PlantBehavior.RespondToBlockingEffect(blockingEffect);
            }
            else if (playerEntity.HasComponent<Zombies>())
            {
                ZombieBehavior.RespondToBlockingEffect(blockingEffect);
            }
        }
    }
}
