/*
 * Shows one damage record. The causer's attack animation is queued whenever the causer has an
 * avatar. After that, a target with a card view gets a damage animation on its frame and avatar. A
 * target with no card view is treated as a hero, and its health is set in a queued change.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The attacker strikes, then the damaged card takes the hit on its frame and avatar, or the
    /// damaged hero's health goes down.
    /// </summary>
    public class DamageRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int targetId = record.GetEntityId(RecordKey.TargetID);
            int amount = record.GetInt(RecordKey.DamageAmount);
            int healthLeft = record.GetInt(RecordKey.Health);
            // The attack is queued even when the target turns out to be a hero.
            CardView attacker = GetCardView(record, RecordKey.CauserID);
            if (attacker != null && attacker.GetAvatar() != null)
            {
                AnimationQueue.AddAnimation(attacker.GetAvatar().GetAttackAnimationFactory()
                    .CreateAttackAnimation(AnimationFactory, attacker.GetAvatar()));
            }
            // A card view makes this a card hit, and the hero branch below never runs.
            CardView target = BoardViews.GetCardView(targetId);
            if (target != null)
            {
                var damage = AnimationFactory.CreateEffectAnimation<CardDamageAnimation>();
                damage.Frame = target.GetFrame();
                damage.Avatar = target.GetAvatar();
                damage.DamageAmount = amount;
                // A face-down target has no avatar, so only its frame animates.
                damage.SkipAvatarAnimation = target.GetAvatar() == null;
                // Without a frame the damage animation is dropped, and because of the return the
                // hit shows nothing on this card.
                if (damage.Frame != null)
                {
                    AnimationQueue.AddAnimation(damage);
                }
                return;
            }
            // The hero shows the record's remaining Health, not its old health minus the amount. A
            // record with Health 7 shows 7, whatever the damage was.
            QueueChange(() =>
            {
                PlayerView hero = BoardViews.GetPlayerView(targetId);
                if (hero != null)
                {
                    hero.SetHealth(healthLeft);
                }
            });
        }
    }
}
