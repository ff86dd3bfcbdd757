using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A card that loses an ability (Amount names it) stops showing it.
    /// </summary>
    public class AbilityRemovedRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            var target = ViewMapper.GetViewObject<AbilityGrantableTarget>(record.GetEntityId(RecordKey.TargetID));
            if (target != null)
            {
                AnimationQueue.AddAnimation(target.CreateAbilityRemovedAnimation(AnimationFactory, (GrantableAbilityType)record.GetInt(RecordKey.Amount)));
            }
        }
    }
}
