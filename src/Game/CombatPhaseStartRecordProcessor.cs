/*
 * Queues an animation that switches the shown turn state to the combat phase.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class CombatPhaseStartRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            var turnState = AnimationFactory.CreateEffectAnimation<UpdateTurnStateAnimation>();
            turnState.NewTurnState = Turn.CombatPhase;
            AnimationQueue.AddAnimation(turnState);
        }
    }
}
