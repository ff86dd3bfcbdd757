/*
 * Builds, from the given factory, the animation shown when a granted ability is removed.
 */
namespace BravoNor.Game
{
    public interface RemoveGrantAbilityAnimationFactory
    {
        EffectAnimation CreateRemoveGrantAbilityAnimation(EffectAnimationFactory factory);
    }
}
