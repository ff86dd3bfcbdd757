using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// The hero entities of the match by side.
    /// </summary>
    public class PlayerEntityFinder
    {
        [Inject]
        public GameEngine Engine { private get; set; }

        public Entity GetPlayer(FactionType faction)
        {
            return Engine.GetPlayer(faction == FactionType.Plants);
        }

        public int GetPlayerId(FactionType faction)
        {
            Entity player = Engine.GetPlayer(faction == FactionType.Plants);
            return player == null ? -1 : player.Id;
        }

        /// <summary>
        /// The hero of the side facing the given one.
        /// </summary>
        public int GetOpponentId(FactionType faction)
        {
            return GetPlayerId(faction == FactionType.Plants ? FactionType.Zombies : FactionType.Plants);
        }
    }
}
