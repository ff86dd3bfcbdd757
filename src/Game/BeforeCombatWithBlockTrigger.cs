/*
 * Fires on the combat phase start record when at least one entity in the entity model sits in the
 * Board zone and is the local player's card. Entities without a Location component are skipped.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Fires as combat starts in a turn when the local player has a fighter on the board to block
    /// with.
    /// </summary>
    public class BeforeCombatWithBlockTrigger : ConfigurableGameEventTrigger
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public BravoNor.Core.Utilities.GameModel GameModel { private get; set; }

        protected override RecordType GetRecordType()
        {
            return RecordType.CombatPhaseStart;
        }

        public override bool ShouldTrigger(DataBagRecord record)
        {
            if (!IsInterestedInThis(record.RecordType))
            {
                return false;
            }
            // The scan stops at the first match; with no entities, or none on the local player's
            // board, it returns false.
            foreach (Entity entity in EntityModel.GetAllEntities())
            {
                Location location = entity.GetComponent<Location>();
                if (location != null && location.Zone == CardZone.Board && GameModel.IsLocalPlayersCard(entity.Id))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
