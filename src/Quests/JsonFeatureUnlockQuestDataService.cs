using BravoNor.Game;

namespace BravoNor.Quests
{
    /// <summary>
    /// The feature-unlock quest progression data, by key.
    /// </summary>
    public class JsonFeatureUnlockQuestDataService : JsonDataService<FeatureUnlockQuestProgression>
    {
        protected override string GetRelativePath()
        {
            return "DataAssets/Quests/";
        }
    }
}
