using BravoNor.Common;

namespace BravoNor.Game
{
    public interface BuffAnimationFactory : PrecacheableResource
    {
        /// <summary>
        /// Builds the buff shown on the target avatar.
        /// </summary>
        EffectAnimation CreateBuffAnimation(EffectAnimationFactory factory, CardAvatarView target);
    }
}
