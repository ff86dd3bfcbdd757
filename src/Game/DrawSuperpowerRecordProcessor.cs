using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A superpower drawn goes to the hand like a drawn card.
    /// </summary>
    public class DrawSuperpowerRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int playerId = record.GetEntityId(RecordKey.PlayerID);
            bool isLocal = GameModel.IsLocalPlayer(playerId);
            CardViewConfiguration configuration = isLocal ? CardViewConfigurations.FaceUp() : CardViewConfigurations.FaceDown();
            QueueCreateCardView(record, RecordKey.TargetID, configuration, card => GetHand(playerId).AddCard(card));
            QueueDelay(RecordDelayProcessor.SHORT_DELAY);
        }
    }
}
