/*
 * Looks up the PlayerBehavior bound for the local player's faction and returns it only as a
 * LocalPlayerBehavior.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    /// <summary>
    /// The local player's behavior; null when the AI plays the local side.
    /// </summary>
    public class LocalPlayerBehaviorFinder
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        public LocalPlayerBehavior Find()
        {
            string key = GameModel.GetLocalPlayerFaction() == FactionType.Plants ? PlayerBehaviorKeys.Plants : PlayerBehaviorKeys.Zombies;
            // No binding for the key gives null without calling GetInstance; a bound behavior of
            // another type also gives null through the as cast.
            return Binder.GetBinding<PlayerBehavior>(key) == null ? null : Binder.GetInstance<PlayerBehavior>(key) as LocalPlayerBehavior;
        }
    }
}
