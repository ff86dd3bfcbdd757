/*
 * Builds the attack animation for an attacking card avatar; AttackComponent is the default one.
 */
namespace BravoNor.Game
{
    public interface AttackAnimationFactory
    {
        EffectAnimation CreateAttackAnimation(EffectAnimationFactory factory, CardAvatarView attacker);
    }
}
