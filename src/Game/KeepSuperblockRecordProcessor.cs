using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The superpower drawn on a block is kept in the hand.
    /// </summary>
    public class KeepSuperblockRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int playerId = record.GetEntityId(RecordKey.PlayerID);
            bool isLocal = GameModel.IsLocalPlayer(playerId);
            CardViewConfiguration configuration = isLocal ? CardViewConfigurations.FaceUp() : CardViewConfigurations.FaceDown();
            QueueCreateCardView(record, RecordKey.TargetID, configuration, card => GetHand(playerId).AddCard(card));
            AnimationQueue.AddAnimation(AnimationFactory.CreateEffectAnimation<EndSubTurnStateAnimation>());
        }
    }
}
