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

        [Inject]
        public GameEngine GameEngine { private get; set; }

        [Inject]
        public InstanceManager Instances { private get; set; }

        /// <summary>
        /// The target of the effect being resolved, or -1 when the match only waits for a
        /// player's move.
        /// </summary>
        public int GetCurrentPrimaryTarget()
        {
            Effect current = Effects.Peek();
            return current == null || current is MainPhaseBlockingEffect ? -1 : current.TargetId;
        }

        /// <summary>
        /// The plays of the card into each lane where the validator's checks let it go.
        /// </summary>
        public PoolableList<Play> GetValidPlaysForCard(int playerId, int cardId, Validator validator)
        {
            PoolableList<Play> plays = Instances.Get<PoolableList<Play>>();
            foreach (int lane in GameEngine.GetPlayableLanes(playerId, cardId, validator))
            {
                plays.Add(new Play { PlayerId = playerId, Type = PlayType.PLAY_CARD, OrderInTargetLocation = lane });
            }
            return plays;
        }
    }
}
