using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// For avatars without a visual for losing a granted ability: nothing to play.
    /// </summary>
    public class NullRemoveGrantAbilityAnimationFactory : MonoBehaviour, RemoveGrantAbilityAnimationFactory
    {
        public EffectAnimation CreateRemoveGrantAbilityAnimation(EffectAnimationFactory factory)
        {
            return factory.CreateEffectAnimation<EffectAnimationGroup>();
        }
    }
}
