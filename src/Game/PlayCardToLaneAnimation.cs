/*
 * Does the whole board move for a played card as soon as it starts. The card view, looked up by
 * entity id, leaves the hand and is placed in the lane, and its frame and avatar are told it was
 * played. The player's sun is then set, and the animation marks itself complete and signals at
 * once.
 */
using BravoNor.Common;

namespace BravoNor.Game
{
    /// <summary>
    /// A played card leaves its player's hand for its spot in a lane and enters the board; the
    /// player's sun shows what is left.
    /// </summary>
    public class PlayCardToLaneAnimation : EffectAnimation, CardViewProvider
    {
        public int CardEntityId;
        public int LaneIndex;
        public bool IsPlant;
        public HandView Hand;
        public int PlayerEntityId;
        public int SunLeft;
        private bool IsComplete;

        [Inject]
        public BoardViewLookup BoardViews { private get; set; }

        /// <summary>
        /// Looked up on each access, so it gives whatever view is registered for the id at that
        /// moment.
        /// </summary>
        public CardView CardView
        {
            get { return BoardViews.GetCardView(CardEntityId); }
        }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        protected override void OnStarted()
        {
            CardView card = CardView;
            Hand.RemoveCard(card);
            BoardViews.GetLaneView(LaneIndex).PlaceCard(card, IsPlant);
            if (card.GetFrame() != null)
            {
                card.GetFrame().HandlePlayedToBoard();
            }
            if (card.GetAvatar() != null)
            {
                card.GetAvatar().HandlePlayedToBoard();
            }
            BoardViews.GetPlayerView(PlayerEntityId).SetSun(SunLeft);
            // Set before dispatching, so IsCompleted and CanYield already return true to anything
            // answering the signal.
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
