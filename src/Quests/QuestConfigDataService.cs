using BravoNor.Core.Data;
using BravoNor.Game;

namespace BravoNor.Quests
{
    /// <summary>
    /// Quest configs, one JSON file per quest id. An unknown id gives null.
    /// </summary>
    public class QuestConfigDataService : JsonDataService<QuestConfig>
    {
        public const string RELATIVE_PATH = "DataAssets/Quests/QuestConfigs/";

        public QuestConfig GetDataForQuest(string questId)
        {
            try
            {
                return GetData(questId);
            }
            catch (MissingJsonException)
            {
                return null;
            }
        }

        protected override string GetRelativePath()
        {
            return RELATIVE_PATH;
        }
    }
}
