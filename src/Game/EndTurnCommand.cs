/*
 * Asks the local player's behavior to end the turn; a refusal or a missing behavior only logs a
 * warning.
 */
using BravoNor.Application;

namespace BravoNor.Game
{
    public class EndTurnCommand : HeroesCommand
    {
        [Inject]
        public LocalPlayerBehaviorFinder LocalPlayer { private get; set; }

        public override void Execute()
        {
            LocalPlayerBehavior behavior = LocalPlayer.Find();
            // The null check comes first, so EndTurn is never called on a missing behavior.
            if (behavior == null || !behavior.EndTurn())
            {
                CommandLogger.LogWarning("GAME", "It is not the local player's move.");
            }
        }
    }
}
