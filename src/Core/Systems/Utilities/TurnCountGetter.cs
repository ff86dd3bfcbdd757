using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Turns played before the match's current one: 0 during the engine's turn 1.
    /// </summary>
    public class TurnCountGetter
    {
        [Inject]
        public GameEngine GameEngine { private get; set; }

        public virtual int GetTurnCount()
        {
            return GameEngine.TurnNumber - 1;
        }
    }
}
