/*
 * Carries out a request to play a card by asking the local player's behavior to play it into the
 * lane. A warning is logged when no local behavior is found or when it refuses the play.
 */
using BravoNor.Application;

namespace BravoNor.Game
{
    public class PlayCardCommand : HeroesCommand
    {
        [Inject]
        public PlayCardRequest Request { private get; set; }

        [Inject]
        public LocalPlayerBehaviorFinder LocalPlayer { private get; set; }

        public override void Execute()
        {
            LocalPlayerBehavior behavior = LocalPlayer.Find();
            if (behavior == null || !behavior.PlayCard(Request.CardEntityId, Request.LaneIndex))
            {
                CommandLogger.LogWarning("GAME", "Card " + Request.CardEntityId + " cannot be played into lane " + Request.LaneIndex + " now.");
            }
        }
    }
}
