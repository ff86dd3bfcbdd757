/*
 * Builds the behavior for one side and binds it as that side's PlayerBehavior. It is either an AI
 * behavior or a local-input behavior, given the player's entity id and registered under the plants
 * or zombies name.
 */
using BravoNor.Engine;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    /// <summary>
    /// Binds the behavior of one side: the AI, or the local player's input.
    /// </summary>
    public class PlayerBehaviorBinder
    {
        private readonly IInjectionBinder Binder;

        public PlayerBehaviorBinder(IInjectionBinder binder)
        {
            Binder = binder;
        }

        public void SetPlayerBehavior(FactionType faction, bool isAI, int playerEntityId)
        {
            // Any faction other than Plants gets the Zombies name.
            string key = faction == FactionType.Plants ? PlayerBehaviorKeys.Plants : PlayerBehaviorKeys.Zombies;
            PlayerBehavior behavior;
            if (isAI)
            {
                var aiBehavior = Binder.GetInstance<AiPlayerBehavior>();
                aiBehavior.PlayerEntityId = playerEntityId;
                behavior = aiBehavior;
            }
            else
            {
                var localBehavior = Binder.GetInstance<LocalPlayerBehavior>();
                localBehavior.PlayerEntityId = playerEntityId;
                behavior = localBehavior;
            }
            // The old binding under this name is removed first, so calling again for a side
            // replaces its behavior instead of adding a second binding.
            Binder.Unbind<PlayerBehavior>(key);
            Binder.Bind<PlayerBehavior>().ToName(key).ToValue(behavior);
        }
    }
}
