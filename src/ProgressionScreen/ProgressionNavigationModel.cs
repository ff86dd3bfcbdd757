using System.Collections.Generic;
using System.Linq;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Progression;

namespace BravoNor.ProgressionScreen
{
    /// <summary>
    /// Which map of the selected faction's campaign the progression screen shows. It starts on
    /// the map of the current node and pages back to the first map or forward up to LookaheadLimit
    /// maps past the current one.
    /// </summary>
    public class ProgressionNavigationModel
    {
        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public ProgressionDataService ProgressionDataService { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        public int LookaheadLimit;

        private List<string> ProgressionNames = new List<string>();
        private int CurrentIndex;
        private int FurthestIndex;

        public void ResetProgressionNavigation()
        {
            bool isPlant = GameConfig.PlayerSelectionData.Faction == FactionType.Plants;
            ProgressionNames = (isPlant ? ProgressionUtility.GetPlantProgressionNames() : ProgressionUtility.GetZombieProgressionNames()).ToList();
            CurrentIndex = System.Math.Max(0, ProgressionNames.IndexOf(GetCurrentNode().ProgressionName));
            FurthestIndex = System.Math.Min(ProgressionNames.Count - 1, CurrentIndex + LookaheadLimit);
        }

        public bool HasNext()
        {
            return CurrentIndex < FurthestIndex;
        }

        public bool HasPrevious()
        {
            return CurrentIndex > 0;
        }

        public void Next()
        {
            CurrentIndex++;
        }

        public void Previous()
        {
            CurrentIndex--;
        }

        public string GetCurrentProgressionName()
        {
            return ProgressionNames[CurrentIndex];
        }

        /// <summary>
        /// The node to play next in the selected faction's campaign.
        /// </summary>
        public ProgressionNode GetCurrentNode()
        {
            return GameConfig.PlayerSelectionData.Faction == FactionType.Plants
                ? ProgressionUtility.GetCurrentPlantProgressionNode()
                : ProgressionUtility.GetCurrentZombieProgressionNode();
        }

        public string GetCurrentBackgroundPrefabName()
        {
            return GetCurrentConfig().MapPrefab;
        }

        public string GetProgressionTitleLocKey()
        {
            return GetCurrentConfig().TitleLocKey;
        }

        private ProgressionConfig GetCurrentConfig()
        {
            return ProgressionDataService.GetProgressionConfig(GetCurrentProgressionName());
        }
    }
}
