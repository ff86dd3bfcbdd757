using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// A test an effect, or the game state it happens in, must pass.
    /// </summary>
    public interface EffectComparer
    {
        bool Matches(Effect effect);
    }
}
