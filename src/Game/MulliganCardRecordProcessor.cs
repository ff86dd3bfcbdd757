using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A card sent back in the mulligan leaves the hand.
    /// </summary>
    public class MulliganCardRecordProcessor : AnimatedRecordProcessor
    {
        [Inject]
        public ObjectLifecycleManager Destroyer { private get; set; }

        [Inject]
        public EntityViewMapper ViewMapper { private get; set; }

        public override void ProcessRecord(DataBagRecord record)
        {
            int playerId = record.GetEntityId(RecordKey.PlayerID);
            int cardId = record.GetEntityId(RecordKey.TargetID);
            QueueChange(() =>
            {
                CardView card = BoardViews.GetCardView(cardId);
                if (card != null)
                {
                    GetHand(playerId).RemoveCard(card);
                    ViewMapper.UnmapView(cardId);
                    Destroyer.Destroy(card.GetGameObject());
                }
            });
        }
    }
}
