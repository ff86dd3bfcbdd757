using BravoNor.Engine.Dtos;
using BravoNor.Progression;

namespace BravoNor.Game
{
    /// <summary>
    /// The setup of the match being prepared or played: both sides' selections, the campaign
    /// node, and whether the local side is played by the AI.
    /// </summary>
    public class GameConfig
    {
        public PlayerSelectionData PlayerSelectionData = new PlayerSelectionData();
        public PlayerSelectionData OpponentSelectionData;
        public ProgressionNode ProgressionNode = ProgressionNode.NullObject;
        public GamePaceConfig GamePaceConfig = new GamePaceConfig();
        public bool LocalPlayerIsAI;
        public bool CheatPlayAsAI;
        public bool IsGameInProgress;
    }
}
