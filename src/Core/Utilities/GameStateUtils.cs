using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Questions about where the match stands.
    /// </summary>
    public class GameStateUtils
    {
        [Inject]
        public EffectCollection Effects { private get; set; }

        /// <summary>
        /// The target of the effect being resolved, or -1 when the match only waits for a
        /// player's move.
        /// </summary>
        public int GetCurrentPrimaryTarget()
        {
            Effect current = Effects.Peek();
            return current == null || current is MainPhaseBlockingEffect ? -1 : current.TargetId;
        }
    }
}
