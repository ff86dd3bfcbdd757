/*
 * Builds in-memory lists of PvE progression nodes from progression configs and answers where the
 * player stands in them, treating a node as played once the progress tracker reports a win on it.
 * Init must run before the other members. It loads the FTUE progression, follows the plant and
 * zombie chains through each config's NextProgression, joins the three lists in that order into
 * AllProgressionNodes, and records special nodes by progression name and node index as they are
 * built. The current node of a list is its first node without a win. The SetGameConfig methods
 * write that node to GameConfig.ProgressionNode, which InFtueProgression, InZombieFtue and
 * HasNextBattleInCurrentProgression read back.
 */
using BravoNor.Cheats;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using System.Collections.Generic;
using System.Linq;
using ProgressionConfig = BravoNor.Core.Data.ProgressionConfig;

namespace BravoNor.Progression
{
    public class ProgressionUtilityImpl : ProgressionUtility
    {
        protected static readonly string FTUEProgressionName = "FTUE";
        protected static readonly string FirstPlantProgressionName = "Campaign_Plant_001";
        protected static readonly string FirstZombieProgressionName = "Campaign_Zombie_001";

        /// <summary>
        /// This node is in the plant campaign, not the zombie one: it is node 3 of the same
        /// progression as FirstPlantProgressionName, and the second one below is node 4 of it.
        /// </summary>
        protected static readonly string FirstZombieEarnedProgressionName = "Campaign_Plant_001";
        protected static readonly int FirstZombieEarnedNodeIndex = 3;

        protected static readonly string SecondZombieEarnedProgressionName = "Campaign_Plant_001";
        protected static readonly int SecondZombieEarnedNodeIndex = 4;

        protected static readonly string SecondZombieHeroUnlockProgressionName = "Campaign_Zombie_002";
        protected static readonly int SecondZombieHeroUnlockNodeIndex = 0;

        protected static readonly string ThirdZombieHeroUnlockProgressionName = "Campaign_Zombie_003";
        protected static readonly int ThirdZombieHeroUnlockNodeIndex = 0;

        protected static readonly string ThirdPlantHeroUnlockProgressionName = "Campaign_Plant_003";
        protected static readonly int ThirdPlantHeroUnlockNodeIndex = 0;

        /// <summary>
        /// Each special node starts as NullObject and is replaced when a built node matches its
        /// name and index; any that is still NullObject after Init is logged as missing.
        /// </summary>
        protected ProgressionNode FirstPlantProgressionNode = ProgressionNode.NullObject;
        protected ProgressionNode FirstZombieProgressionNode = ProgressionNode.NullObject;
        protected ProgressionNode FirstZombieEarnedProgressionNode = ProgressionNode.NullObject;
        protected ProgressionNode SecondZombieEarnedProgressionNode = ProgressionNode.NullObject;
        protected ProgressionNode SecondZombieHeroUnlockProgressionNode = ProgressionNode.NullObject;
        protected ProgressionNode ThirdZombieHeroUnlockProgressionNode = ProgressionNode.NullObject;
        protected ProgressionNode ThirdPlantHeroUnlockProgressionNode = ProgressionNode.NullObject;

        /// <summary>
        /// Filled by Init, which appends without clearing, so a second Init call would add every
        /// node again.
        /// </summary>
        private readonly List<ProgressionNode> FtueProgressionNodes = new List<ProgressionNode>();
        private readonly List<ProgressionNode> PlantProgressionNodes = new List<ProgressionNode>();
        private readonly List<ProgressionNode> ZombieProgressionNodes = new List<ProgressionNode>();
        private readonly List<ProgressionNode> AllProgressionNodes = new List<ProgressionNode>();

        /// <summary>
        /// Names of each chain's progressions, in the order Init followed them.
        /// </summary>
        private readonly List<string> PlantProgressionNames = new List<string>();
        private readonly List<string> ZombieProgressionNames = new List<string>();

        [Inject]
        public PvEProgressTracker PvEProgressTracker { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public ProgressionDataService ProgressionDataService { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void Init()
        {
            // FTUE is a single progression, while the plant and zombie campaigns are chains that
            // start at their first progression and follow NextProgression.
            AddProgressionNodesForProgressionName(FtueProgressionNodes, FTUEProgressionName);
            AddProgressionNodesForProgressionChain(PlantProgressionNodes, PlantProgressionNames, FirstPlantProgressionName);
            AddProgressionNodesForProgressionChain(ZombieProgressionNodes, ZombieProgressionNames, FirstZombieProgressionName);

            AllProgressionNodes.AddRange(FtueProgressionNodes);
            AllProgressionNodes.AddRange(PlantProgressionNodes);
            AllProgressionNodes.AddRange(ZombieProgressionNodes);

            // Runs last, so every list has been built and every special node has had its chance to
            // match.
            LogNullObjectSpecialProgressionNodes();
        }

        private void AddProgressionNodesForProgressionName(ICollection<ProgressionNode> progressionNodes, string progressionName)
        {
            ProgressionConfig progression = ProgressionDataService.GetProgressionConfig(progressionName);
            // A missing config only logs a warning and adds nothing, leaving the caller's
            // collection as it was.
            if (progression == null)
            {
                Logger.LogWarning("PVE", $"No progression by name: {progressionName} found");
                return;
            }
            AddProgressionNodesForProgression(progressionNodes, progressionName, progression);
        }

        private void AddProgressionNodesForProgression(ICollection<ProgressionNode> progressionNodes, string progressionName, ProgressionConfig progression)
        {
            // Node indices are positions in NodeIds; with three ids the nodes get indices 0, 1 and
            // 2, and only index 2 is flagged as last.
            for (int i = 0; i < progression.NodeIds.Count; i++ )
            {
                bool isLastInProgression = i == progression.NodeIds.Count - 1;
                var progressionNode = new ProgressionNode(progressionName, progression.Id, progression.NodeIds[i], i, isLastInProgression);
                progressionNodes.Add(progressionNode);

                // This also runs for nodes built outside Init by the fallback in
                // GetProgressionNodesForProgressionName, so a later match can replace a special
                // node.
                CheckForSpecialProgressionNode(progressionNode);
            }
        }

        private void AddProgressionNodesForProgressionChain(ICollection<ProgressionNode> progressionNodes, ICollection<string> progressionNames, string progressionName)
        {
            ProgressionConfig progression = ProgressionDataService.GetProgressionConfig(progressionName);
            // A missing first config is logged, the loop below never runs, and the chain stays
            // empty.
            if (progression == null)
            {
                Logger.LogWarning("PVE", $"No progression by name: {progressionName} found for beginning of progression chain");
            }
            string nextProgression;
            while (progression != null)
            {
                progressionNames.Add(progressionName);
                AddProgressionNodesForProgression(progressionNodes, progressionName, progression);
                nextProgression = progression.NextProgression;
                progressionName = nextProgression;
                // A null or empty NextProgression ends the chain without a lookup; a name with no
                // config ends it too, without a warning.
                progression = string.IsNullOrEmpty(nextProgression) ? null : ProgressionDataService.GetProgressionConfig(nextProgression);
            }
        }

        private void CheckForSpecialProgressionNode(ProgressionNode progressionNode)
        {
            // The checks are independent and none returns early, so one node may fill several
            // fields, and a later match overwrites an earlier one.
            if (progressionNode.ProgressionName.Equals(FirstPlantProgressionName) && progressionNode.NodeIndex == 0)
            {
                FirstPlantProgressionNode = progressionNode;
            }

            if (progressionNode.ProgressionName.Equals(FirstZombieProgressionName) && progressionNode.NodeIndex == 0)
            {
                FirstZombieProgressionNode = progressionNode;
            }
            
            if (progressionNode.ProgressionName.Equals(FirstZombieEarnedProgressionName) &&
                progressionNode.NodeIndex == FirstZombieEarnedNodeIndex)
            {
                FirstZombieEarnedProgressionNode = progressionNode;
            }

            if (progressionNode.ProgressionName.Equals(SecondZombieEarnedProgressionName) &&
                progressionNode.NodeIndex == SecondZombieEarnedNodeIndex)
            {
                SecondZombieEarnedProgressionNode = progressionNode;
            }

            if (progressionNode.ProgressionName.Equals(ThirdPlantHeroUnlockProgressionName) &&
                progressionNode.NodeIndex == ThirdPlantHeroUnlockNodeIndex)
            {
                ThirdPlantHeroUnlockProgressionNode = progressionNode;
            }

            if (progressionNode.ProgressionName.Equals(SecondZombieHeroUnlockProgressionName) &&
                progressionNode.NodeIndex == SecondZombieHeroUnlockNodeIndex)
            {
                SecondZombieHeroUnlockProgressionNode = progressionNode;
            }

            if (progressionNode.ProgressionName.Equals(ThirdZombieHeroUnlockProgressionName) &&
                progressionNode.NodeIndex == ThirdZombieHeroUnlockNodeIndex)
            {
                ThirdZombieHeroUnlockProgressionNode = progressionNode;
            }
        }

        private void LogNullObjectSpecialProgressionNodes()
        {
            if (ProgressionNode.NullObject.Equals(FirstPlantProgressionNode))
            {
                LogMissingSpecialProgressionNode(nameof(FirstPlantProgressionNode), FirstPlantProgressionName, 0);
            }
            if (ProgressionNode.NullObject.Equals(FirstZombieProgressionNode))
            {
                LogMissingSpecialProgressionNode(nameof(FirstZombieProgressionNode), FirstZombieProgressionName, 0);
            }
            if (ProgressionNode.NullObject.Equals(FirstZombieEarnedProgressionNode))
            {
                LogMissingSpecialProgressionNode(nameof(FirstZombieEarnedProgressionNode), FirstZombieEarnedProgressionName, 0);
            }
            if (ProgressionNode.NullObject.Equals(SecondZombieEarnedProgressionNode))
            {
                LogMissingSpecialProgressionNode(nameof(SecondZombieEarnedProgressionNode), SecondZombieEarnedProgressionName, 0);
            }
            if (ProgressionNode.NullObject.Equals(ThirdPlantHeroUnlockProgressionNode))
            {
                LogMissingSpecialProgressionNode("ThirdPlantUnlockProgressionNode", ThirdPlantHeroUnlockProgressionName, ThirdPlantHeroUnlockNodeIndex);
            }
            if (ProgressionNode.NullObject.Equals(SecondZombieHeroUnlockProgressionNode))
            {
                LogMissingSpecialProgressionNode("SecondZombieUnlockProgressionNode", SecondZombieHeroUnlockProgressionName, SecondZombieHeroUnlockNodeIndex);
            }
            if (ProgressionNode.NullObject.Equals(ThirdZombieHeroUnlockProgressionNode))
            {
                LogMissingSpecialProgressionNode("ThirdZombieUnlockProgressionNode", ThirdZombieHeroUnlockProgressionName, ThirdZombieHeroUnlockNodeIndex);
            }
        }

        private void LogMissingSpecialProgressionNode(string colloquialName, string progressionName, int nodeIndex)
        {
            Logger.LogWarning("PVE", $"Missing special progression node: {colloquialName} identified by progression name: {progressionName} and node index: {nodeIndex}");
        }

        public IEnumerable<string> GetPlantProgressionNames()
        {
            return PlantProgressionNames;
        }

        public IEnumerable<string> GetZombieProgressionNames()
        {
            return ZombieProgressionNames;
        }

        public virtual bool InFtueProgression()
        {
            // Compares only the progression name of the node last stored in GameConfig, not its
            // index.
            return GameConfig.ProgressionNode.ProgressionName.Equals(FTUEProgressionName);
        }

        public bool InZombieFtue()
        {
            // True only when the current node belongs to the first zombie progression and sits at
            // index 0.
            if (IsInFirstZombieProgressionNode())
            {
                int currentNodeIndex = GameConfig.ProgressionNode.NodeIndex;
                return currentNodeIndex == 0;
            }
            return false;
        }

        private bool IsInFirstZombieProgressionNode()
        {
            // Matches any index in that progression; InZombieFtue adds the index check.
            return GameConfig.ProgressionNode.ProgressionName.Equals(FirstZombieProgressionNode.ProgressionName);
        }

        public ProgressionNode GetNextProgressionNode(ProgressionNode progressionNode)
        {
            // Node indices match list positions because each progression's nodes are built in
            // order, so NodeIndex + 1 addresses the next node.
            List<ProgressionNode> progressionNodes = GetProgressionNodesForProgressionName(progressionNode.ProgressionName);
            // The index is clamped to the last node: with four nodes, index 3 gives Min(3, 4) = 3
            // and returns the same node. A name with no nodes and no config gives an empty list,
            // and index -1 then throws.
            int nextProgressionIndex = System.Math.Min(progressionNodes.Count - 1, progressionNode.NodeIndex + 1);
            return progressionNodes[nextProgressionIndex];
        }

        public bool InPlantProgression(string progressionName)
        {
            // True when any plant-chain node carries this exact name.
            return InProgression(PlantProgressionNodes, progressionName);
        }

        private bool InProgression(IEnumerable<ProgressionNode> progressionNodes, string progressionName)
        {
            foreach (ProgressionNode progressionNode in progressionNodes)
            {
                if (progressionNode.ProgressionName.Equals(progressionName))
                {
                    return true;
                }
            }
            return false;
        }

        public List<ProgressionNode> GetProgressionNodesForProgressionName(string progressionName)
        {
            var progressionNodes = new List<ProgressionNode>();
            foreach (ProgressionNode progressionNode in AllProgressionNodes)
            {
                if (progressionName.Equals(progressionNode.ProgressionName))
                {
                    progressionNodes.Add(progressionNode);
                }
            }
            // When no stored node matches, nodes are built from config into the returned list
            // only, so each such call rebuilds them and AllProgressionNodes stays unchanged.
            if (progressionNodes.Count == 0)
            {
                AddProgressionNodesForProgressionName(progressionNodes, progressionName);
            }
            return progressionNodes;
        }

        private void SetGameConfigForProgressionNodes(IEnumerable<ProgressionNode> progressionNodes)
        {
            ProgressionNode progressionNode = GetCurrentProgressionNode(progressionNodes);
            // Null only when the list is empty; otherwise a node is always returned and written to
            // GameConfig.
            if (progressionNode != null)
            {
                UpdateGameConfigProgressionNode(progressionNode);
            }
        }

        /// <summary>
        /// Returns the position of the first node with no win; for example, wins of 2, 1, 0, 0 give
        /// 2. Empty input, or a win on every node, gives -1.
        /// </summary>
        private int GetCurrentProgressionIndex(IEnumerable<ProgressionNode> progressionNodes)
        {
            using (var enumerator = progressionNodes.GetEnumerator())
            {
                int counter = -1;
                while (enumerator.MoveNext())
                {
                    counter++;

                    var progressionNode = enumerator.Current;
                    if (IsCurrentNode(progressionNode))
                    {
                        return counter;
                    }
                }
            }
            return -1; // All relevant progression nodes completed
        }

        /// <summary>
        /// Same scan as GetCurrentProgressionIndex, but returns the node. It falls back to the last
        /// node when every node has a win, and returns null only for an empty list.
        /// </summary>
        private ProgressionNode GetCurrentProgressionNode(IEnumerable<ProgressionNode> progressionNodes)
        {
            ProgressionNode lastProgressionNode = null;
            using (var enumerator = progressionNodes.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    lastProgressionNode = enumerator.Current;
                    if (IsCurrentNode(lastProgressionNode))
                    {
                        return lastProgressionNode;
                    }
                }
            }
            return lastProgressionNode; // All relevant progression nodes completed; last node in progression
        }

        private bool IsCurrentNode(ProgressionNode progressionNode)
        {
            // Only wins count: a node with losses but no win is still current.
            int wins = PvEProgressTracker.GetWins(progressionNode.ProgressionId, progressionNode.NodeIndex);
            return wins == 0;
        }

        private void UpdateGameConfigProgressionNode(ProgressionNode progressionNode)
        {
            GameConfig.ProgressionNode = progressionNode;
        }

        public void SetGameConfigWithFtueProgression()
        {
            // Points GameConfig at the first FTUE node without a win, or at the last FTUE node if
            // all have wins; an empty FTUE list leaves GameConfig unchanged.
            SetGameConfigForProgressionNodes(FtueProgressionNodes);
        }

        public void SetGameConfigForNextZombieProgression()
        {
            // The plant variant below works the same way over the plant chain, which spans every
            // progression Init followed.
            SetGameConfigForProgressionNodes(ZombieProgressionNodes);
        }

        public ProgressionNode GetCurrentZombieProgressionNode()
        {
            return GetCurrentProgressionNode(ZombieProgressionNodes);
        }

        public void SetGameConfigForNextPlantProgression()
        {
            SetGameConfigForProgressionNodes(PlantProgressionNodes);
        }

        public ProgressionNode GetCurrentPlantProgressionNode()
        {
            return GetCurrentProgressionNode(PlantProgressionNodes);
        }

        public virtual PlantFtueProgress GetPlantFtueProgress()
        {
            // Index -1 means every FTUE node has a win or the FTUE list is empty.
            int ftueProgressIndex = GetCurrentProgressionIndex(FtueProgressionNodes);
            if (ftueProgressIndex == -1)
            {
                // After the FTUE nodes, ranked PvP being enabled or the first tutorial tag being
                // set counts as Done; otherwise the result is InDeckbuilderTutorial3.
                if (UserService.GetTagValue(UserTag.PvpRankedEnabled) > 0)
                {
                    return PlantFtueProgress.Done;
                }
                if (UserService.GetTagValue(UserTag.Tutorial1Completed) > 0)
                {
                    return PlantFtueProgress.Done;
                }
                return PlantFtueProgress.InDeckbuilderTutorial3;
            }
            // Position 0 means the first FTUE node has no win yet, so the player is still on that
            // node.
            if (ftueProgressIndex == 0)
            {
                return PlantFtueProgress.InNode;
            }
            if (ftueProgressIndex == 1)
            {
                return UserService.GetTagValue(UserTag.Tutorial2Completed) == 0
                    ? PlantFtueProgress.InDeckbuilderTutorial2
                    : PlantFtueProgress.Done;
            }
            // Position 1 pairs Tutorial2Completed with InDeckbuilderTutorial2, while position 2
            // pairs Tutorial3Completed with InDeckbuilderTutorial1; any position from 3 up is
            // Done.
            if (ftueProgressIndex == 2)
            {
                return UserService.GetTagValue(UserTag.Tutorial3Completed) == 0
                    ? PlantFtueProgress.InDeckbuilderTutorial1
                    : PlantFtueProgress.Done;
            }
            return PlantFtueProgress.Done;
        }

        public virtual bool HasCompletedPlantFtue()
        {
            return GetPlantFtueProgress() == PlantFtueProgress.Done;
        }

        public bool HasAccessToLandingScreen()
        {
            // The debug flag grants access even before the plant FTUE is done.
            return DebugConfig.AlwaysShowReturnToHqButtonOnYouWonSummary || HasCompletedPlantFtue();
        }

        public bool HasNextBattleInCurrentProgression()
        {
            string progressionName = GameConfig.ProgressionNode.ProgressionName;
            // A null or empty name short-circuits to false before any config lookup.
            return !string.IsNullOrEmpty(progressionName) && HasNextBattleInProgression(progressionName);
        }

        private bool HasNextBattleInProgression(string progressionName)
        {
            // Reads the config directly rather than the stored nodes, so a config must exist for
            // the name; the result is true if any node index has no win.
            ProgressionConfig progression = ProgressionDataService.GetProgressionConfig(progressionName);
            for (int i = 0; i < progression.NodeIds.Count; i++)
            {
                int wins = PvEProgressTracker.GetWins(progression.Id, i);
                if (wins == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public List<ProgressionNode> GetAllProgressionNodes()
        {
            // Returns the live list, so changes a caller makes alter what every other member sees.
            return AllProgressionNodes;
        }

        public ProgressionNode GetFirstPostFTUENode()
        {
            // Still NullObject if Init found no node 0 in the first plant progression.
            return FirstPlantProgressionNode;
        }

        /// <summary>
        /// Counts the nodes across all three lists that have at least one win.
        /// </summary>
        public int GetAlmanacUnlockCount()
        {
            int count = 0;
            foreach (ProgressionNode progressionNode in AllProgressionNodes)
            {
                if (PvEProgressTracker.GetWins(progressionNode.ProgressionId, progressionNode.NodeIndex) > 0)
                {
                    count++;
                }
            }
            return count;
        }

        public virtual int GetCompletedGameCount()
        {
            // Completed games are the sum of the campaign and casual tags; constructed games are
            // not included.
            return UserService.GetTagValue(UserTag.CompletedCampaignGames) +
                   UserService.GetTagValue(UserTag.CompletedCasualGames);
        }

        public virtual int GetPvEWonGameCount()
        {
            // Wins add up the same two categories from the PvE win tags.
            return UserService.GetTagValue(UserTag.PvEWonCampaignGames) +
                   UserService.GetTagValue(UserTag.PvEWonCasualGames);
        }

        private bool HasPlayedProgressionNode(ProgressionNode progressionNode)
        {
            return PvEProgressTracker.GetWins(progressionNode.ProgressionId, progressionNode.NodeIndex) > 0 ||
                   PvEProgressTracker.GetLosses(progressionNode.ProgressionId, progressionNode.NodeIndex) > 0;
        }

        private bool CheckForTagNotPresent(UserTag tag)
        {
            return UserService.GetTagValue(tag) < 1;
        }
    }
}
