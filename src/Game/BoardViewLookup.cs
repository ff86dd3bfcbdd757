/*
 * Resolves board views for callers. The lane and hand lookups go through GameView and return null
 * until it is assigned. Player and card lookups go through the entity view mapper by entity id.
 */
using BravoNor.Game.GameGui;

namespace BravoNor.Game
{
    /// <summary>
    /// Finds the board's views: the game view once it has registered, lanes by index and the
    /// local hand's cards by card id.
    /// </summary>
    public class BoardViewLookup
    {
        [Inject]
        public EntityViewMapper ViewMapper { private get; set; }

        [Inject]
        public CardGuidFinder CardGuidFinder { private get; set; }

        public GameView GameView { get; set; }

        public LaneViewComponent GetLaneView(int laneIndex)
        {
            // An out-of-range index or an unassigned GameView gives null instead of throwing; with
            // 3 lanes, an index of 3 gives null.
            return GameView == null || laneIndex < 0 || laneIndex >= GameView.Lanes.Count ? null : GameView.Lanes[laneIndex];
        }

        public CardViewComponent GetLocalHandCardView(int cardGuid)
        {
            if (GameView == null)
            {
                return null;
            }
            foreach (CardView card in GameView.LocalHand.GetCards())
            {
                // Compares each hand card's asset id, found from its entity id, with cardGuid; the
                // first match ends the search.
                if (CardGuidFinder.GetAssetId(card.GetCardEntityId()) == cardGuid)
                {
                    // If the matching card is not a CardViewComponent, the as-cast returns null
                    // and no further cards are checked.
                    return card as CardViewComponent;
                }
            }
            return null;
        }

        public PlayerView GetPlayerView(int playerEntityId)
        {
            return ViewMapper.GetViewObject<PlayerView>(playerEntityId);
        }

        public CardView GetCardView(int cardEntityId)
        {
            return ViewMapper.GetViewObject<CardView>(cardEntityId);
        }
    }
}
