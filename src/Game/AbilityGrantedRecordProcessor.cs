/*
 * Looks up the target entity's view as an AbilityGrantableTarget and queues that view's
 * ability-granted animation. The record's Amount field carries the ability, cast to
 * GrantableAbilityType.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A card given an ability (Amount names it) shows it.
    /// </summary>
    public class AbilityGrantedRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            var target = ViewMapper.GetViewObject<AbilityGrantableTarget>(record.GetEntityId(RecordKey.TargetID));
            // When the lookup yields null, the record is dropped and nothing is queued.
            if (target != null)
            {
                AnimationQueue.AddAnimation(target.CreateAbilityGrantedAnimation(AnimationFactory, (GrantableAbilityType)record.GetInt(RecordKey.Amount)));
            }
        }
    }
}
