/*
 * Reports four player progress attributes for Draper as strings: won plant nodes, won zombie
 * nodes, the last used hero id and total PvE wins. The node counts walk every node of every plant
 * or zombie progression name and count those with at least one win in PvEProgressTracker.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.Game;
using BravoNor.Progression;

namespace BravoNor.Draper
{
    [UsedImplicitly]
    public class PlayerProgressDraperAttributesProvider : DraperAttributesProviderInterface
    {
        private const string FTUE_PROGRESSION_NAME = "FTUE";

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }
        
        [Inject]
        public PvEProgressTracker PvEProgressTracker { private get; set; }
        
        [Inject]
        public GameConfigUtils GameConfigUtils { private get; set; }

        public virtual Dictionary<string, string> GetAttributes()
        {
            var bagOutput = new Dictionary<string, string>();
            // Keys are fixed attribute names, and each value is converted to text because the
            // attributes map strings to strings.
            bagOutput.Add("HighPlantNode", GetCountOfPlantNodesCompleted().ToString());
            bagOutput.Add("HighZombieNode", GetCountOfZombieNodesCompleted().ToString());
            bagOutput.Add("LastHero", GetLastUsedHeroId());
            bagOutput.Add("TotPvEWins", ProgressionUtility.GetPvEWonGameCount().ToString());
            return bagOutput;
        }

        private int GetCountOfPlantNodesCompleted()
        {
            return GetCountOfNodesCompleted(GetAllPlantProgressionNodes());
        }

        private int GetCountOfZombieNodesCompleted()
        {
            return GetCountOfNodesCompleted(GetAllZombieProgressionNodes());
        }

        /// <summary>
        /// Each node counts once however many wins it has, so nodes with 3, 0 and 1 wins give 2.
        /// </summary>
        private int GetCountOfNodesCompleted(IEnumerable<ProgressionNode> nodes)
        {
            var wonNodeCount = 0;
            foreach (var node in nodes)
            {
                if (HasWonNode(node.ProgressionId, node.NodeIndex))
                {
                    wonNodeCount++;
                }
            }

            return wonNodeCount;
        }

        private bool HasWonNode(int progressionId, int nodeIndex)
        {
            return (PvEProgressTracker.GetWins(progressionId, nodeIndex) > 0);
        }

        private IEnumerable<ProgressionNode> GetAllPlantProgressionNodes()
        {
            return GetAllProgressionNodes(
                ProgressionUtility.GetPlantProgressionNames()
            );
        }

        private IEnumerable<ProgressionNode> GetAllZombieProgressionNodes()
        {
            return GetAllProgressionNodes(
                ProgressionUtility.GetZombieProgressionNames()
            );
        }

        /// <summary>
        /// Iterator that fetches each progression name's nodes only as the caller enumerates, so
        /// every enumeration queries ProgressionUtility again.
        /// </summary>
        private IEnumerable<ProgressionNode> GetAllProgressionNodes(
            IEnumerable<string> progressionNames)
        {
            foreach (var progressionName in progressionNames)
            {
                var nodes = ProgressionUtility.GetProgressionNodesForProgressionName(progressionName);
                foreach (var node in nodes)
                {
                    yield return node;
                }
            }
        }

        private string GetLastUsedHeroId()
        {
            // A null hero id is reported as the text "<null>" so the attribute always has a value.
            return GameConfigUtils.GetPlayerHeroId() ?? "<null>";
        }
    }
}
