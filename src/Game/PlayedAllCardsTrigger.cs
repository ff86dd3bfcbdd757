/*
 * Game-event trigger for card plays. It fires only for a PlayCard record of the local player whose
 * entity in the engine model has an empty hand when checked.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Fires when a card play leaves the local player's hand empty.
    /// </summary>
    public class PlayedAllCardsTrigger : ConfigurableGameEventTrigger
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public BravoNor.Core.Utilities.GameModel GameModel { private get; set; }

        protected override RecordType GetRecordType()
        {
            return RecordType.PlayCard;
        }

        public override bool ShouldTrigger(DataBagRecord record)
        {
            int playerId = record.GetEntityId(RecordKey.PlayerID);
            Entity player = EntityModel.GetEntityById(playerId);
            // All four tests must pass; the null check comes before GetComponent, so an unknown
            // player id gives false instead of throwing.
            return IsInterestedInThis(record.RecordType) && GameModel.IsLocalPlayer(playerId)
                && player != null && player.GetComponent<Player>().Hand.Count == 0;
        }
    }
}
