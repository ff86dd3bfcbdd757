using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A drawn card joins its player's hand: face up in the local hand, as a card back in the
    /// opponent's.
    /// </summary>
    public class DrawCardRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int playerId = record.GetEntityId(RecordKey.PlayerID);
            bool isLocal = GameModel.IsLocalPlayer(playerId);
            CardViewConfiguration configuration = isLocal ? CardViewConfigurations.FaceUp() : CardViewConfigurations.FaceDown();
            QueueCreateCardView(record, RecordKey.TargetID, configuration, card => GetHand(playerId).AddCard(card));
        }
    }
}
