using System.Collections.Generic;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// A campaign battle: who plays each side with what, the game events (tutorial steps, quests)
    /// of the match, and how it is rated.
    /// </summary>
    public class NodeConfig
    {
        public string NodeId;
        public NodePlayerConfig PlayerConfig = new NodePlayerConfig();
        public NodePlayerConfig OpponentConfig = new NodePlayerConfig();
        public List<GameEventConfig> GameEvents = new List<GameEventConfig>();
        public bool DisableDynamicDifficulty;
        public bool SkipHeroSelect;
        public PreGameConfig PreGameConfig = new PreGameConfig();
        public int OpponentElo = 1000;
        public float EloGainMultiplier = 1f;
    }
}
