/*
 * Queries and steers PvE progression. It lists plant and zombie progression names and each
 * progression's nodes, and reports FTUE status, landing screen access and game counts. It also
 * points the game config at the FTUE node, the next plant node or the next zombie node.
 */
using System.Collections.Generic;

namespace BravoNor.Progression
{
    public interface ProgressionUtility
    {
        void Init();
        IEnumerable<string> GetPlantProgressionNames();
        IEnumerable<string> GetZombieProgressionNames();
        bool InFtueProgression();
        bool InZombieFtue();
        bool InPlantProgression(string progressionName);
        List<ProgressionNode> GetProgressionNodesForProgressionName(string progressionName);
        /// <summary>
        /// These three setters change the game config rather than return a node;
        /// GetCurrentZombieProgressionNode and GetCurrentPlantProgressionNode read the nodes.
        /// </summary>
        void SetGameConfigWithFtueProgression();
        void SetGameConfigForNextZombieProgression();
        void SetGameConfigForNextPlantProgression();
        ProgressionNode GetCurrentZombieProgressionNode();
        ProgressionNode GetCurrentPlantProgressionNode();
        PlantFtueProgress GetPlantFtueProgress();
        bool HasCompletedPlantFtue();
        bool HasAccessToLandingScreen();
        bool HasNextBattleInCurrentProgression();
        List<ProgressionNode> GetAllProgressionNodes();
        ProgressionNode GetFirstPostFTUENode();
        int GetAlmanacUnlockCount();
        int GetCompletedGameCount();
        int GetPvEWonGameCount();
        /// <summary>
        /// Takes a node and returns the one that follows it.
        /// </summary>
        ProgressionNode GetNextProgressionNode(ProgressionNode progressionNode);
    }
}
