/*
 * Turns a heal record into one of two outcomes, chosen by whether the target id has a card view
 * with a frame: a queued heal animation on that frame, or a queued change that raises a hero
 * view's shown health. The target and amount are read when the record is processed.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A healed card's frame shows the health back; a healed hero's health goes up.
    /// </summary>
    public class HealRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int targetId = record.GetEntityId(RecordKey.TargetID);
            int amount = record.GetInt(RecordKey.Amount);
            CardView target = BoardViews.GetCardView(targetId);
            // The card path is checked first and returns early, so the hero path runs only for ids
            // without a framed card view.
            if (target != null && target.GetFrame() != null)
            {
                var heal = AnimationFactory.CreateEffectAnimation<CardHealAnimation>();
                heal.Frame = target.GetFrame();
                heal.HealAmount = amount;
                AnimationQueue.AddAnimation(heal);
                return;
            }
            // The hero view is looked up inside the queued change, when the queue reaches it; if
            // there is no hero view then, nothing changes.
            QueueChange(() =>
            {
                PlayerView hero = BoardViews.GetPlayerView(targetId);
                if (hero != null)
                {
                    Health health = EntityModel.GetEntityById(targetId).GetComponent<Health>();
                    // Capped at the entity's Health.Max: with health 25, amount 5 and Max 28, the
                    // hero shows 28.
                    hero.SetHealth(System.Math.Min(hero.GetHealth() + amount, health.Max));
                }
            });
        }
    }
}
