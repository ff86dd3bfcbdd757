/*
 * Fires on a draw record only when the drawn card is the configured one and the drawing player is
 * the local player; a draw by the opponent never fires it, whatever the card.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Fires when the local player draws the configured card.
    /// </summary>
    public class DrawSpecificCardTrigger : ConfigurableGameEventTrigger
    {
        [Inject]
        public BravoNor.Core.Utilities.GameModel GameModel { private get; set; }

        protected override RecordType GetRecordType()
        {
            return RecordType.DrawCard;
        }

        public override bool ShouldTrigger(DataBagRecord record)
        {
            return IsInterestedInThis(record.RecordType) && IsConfiguredCard(record)
                && GameModel.IsLocalPlayer(record.GetEntityId(RecordKey.PlayerID));
        }
    }
}
