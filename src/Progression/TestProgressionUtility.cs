/*
 * Implements ProgressionUtility with no behaviour. Every action does nothing, and every query
 * returns a fixed value: null for lists and nodes, false for checks, zero for counts, an empty
 * string for the prefab path, and the enum's zero value for FTUE progress. Code that dereferences
 * the collection or node results gets a NullReferenceException.
 */
using BravoNor.Engine;
using BravoNor.Engine.Data;
using System.Collections.Generic;
using BravoNor.Cheats;

namespace BravoNor.Progression
{
    public class TestProgressionUtility : ProgressionUtility
    {
        /// <summary>
        /// Builds no nodes, so no other member depends on it having run.
        /// </summary>
        public void Init()
        {
        }

        public IEnumerable<string> GetPlantProgressionNames()
        {
            return null;
        }

        public IEnumerable<string> GetZombieProgressionNames()
        {
            return null;
        }

        public bool InFtueProgression()
        {
            return false;
        }

        public bool InZombieFtue()
        {
            return false;
        }

        public bool InPlantProgression(string progressionName)
        {
            return false;
        }

        public List<ProgressionNode> GetProgressionNodesForProgressionName(string progressionName)
        {
            return null;
        }

        public void SetGameConfigWithFtueProgression()
        {
        }

        public void SetGameConfigForNextZombieProgression()
        {
        }

        public void SetGameConfigForNextPlantProgression()
        {
        }

        public ProgressionNode GetCurrentZombieProgressionNode()
        {
            return null;
        }

        public ProgressionNode GetCurrentPlantProgressionNode()
        {
            return null;
        }

        public PlantFtueProgress GetPlantFtueProgress()
        {
            // default gives the zero value of PlantFtueProgress, whichever member that is;
            // HasCompletedPlantFtue below returns false on its own rather than comparing with it.
            return default(PlantFtueProgress);
        }

        public bool HasCompletedPlantFtue()
        {
            return false;
        }

        public bool HasAccessToLandingScreen()
        {
            return false;
        }

        public bool HasNextBattleInCurrentProgression()
        {
            return false;
        }

        public List<ProgressionNode> GetAllProgressionNodes()
        {
            return null;
        }

        public ProgressionNode GetFirstPostFTUENode()
        {
            return null;
        }

        public int GetAlmanacUnlockCount()
        {
            // The counts are zero regardless of any tracked wins or tags.
            return 0;
        }

        public int GetCompletedGameCount()
        {
            return 0;
        }

        public int GetPvEWonGameCount()
        {
            return 0;
        }

        public string GetPrefabPathForCurrentProgression()
        {
            return string.Empty;
        }

        public ProgressionNode GetNextProgressionNode(ProgressionNode progressionNode)
        {
            return null;
        }
    }
}
