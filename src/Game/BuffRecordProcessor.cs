/*
 * Queues the avatar's buff animation straight away and defers the frame's stat changes through
 * QueueChange. A record whose target has no card view is ignored entirely.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The buffed card's frame shows the attack and health changes, and its avatar is buffed.
    /// </summary>
    public class BuffRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            CardView card = GetCardView(record, RecordKey.TargetID);
            if (card == null)
            {
                return;
            }
            // These are handed to BuffAttack and BuffHealth, so they are changes applied to the
            // shown stats rather than new totals.
            int attack = record.GetInt(RecordKey.Attack);
            int health = record.GetInt(RecordKey.Health);
            // A card without an avatar still has its frame buffed, just without the avatar
            // animation.
            if (card.GetAvatar() != null)
            {
                AnimationQueue.AddAnimation(card.GetAvatar().GetBuffAnimationFactory().CreateBuffAnimation(AnimationFactory, card.GetAvatar()));
            }
            QueueChange(() =>
            {
                // The frame is checked when the queued change runs, not when it is queued.
                if (card.GetFrame() != null)
                {
                    card.GetFrame().BuffAttack(attack);
                    card.GetFrame().BuffHealth(health);
                }
            });
        }
    }
}
