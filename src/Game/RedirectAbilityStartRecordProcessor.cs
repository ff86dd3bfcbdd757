/*
 * Queues a change that looks up the card named by the record's CauserID and, if it has an avatar,
 * triggers its ability animation; a missing card or avatar does nothing.
 */
using BravoNor.Engine.Records;
using BravoNor.Game;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// The card that redirects an ability plays its ability animation.
    /// </summary>
    public class RedirectAbilityStartRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            QueueChange(() =>
            {
                CardView card = GetCardView(record, RecordKey.CauserID);
                if (card != null && card.GetAvatar() != null)
                {
                    card.GetAvatar().TriggerAnimation(AnimationEventType.Ability);
                }
            });
        }
    }
}
