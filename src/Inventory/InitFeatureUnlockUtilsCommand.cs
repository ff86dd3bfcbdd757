/*
 * A timed startup command that reads the feature-unlock quest progression stored under the key
 * "LocalFeatureUnlockQuestProgression" and hands it to FeatureUnlockUtils to configure.
 */
using BravoNor.Application;
using BravoNor.Game;
using BravoNor.Quests;

namespace BravoNor.Inventory
{
    public class InitFeatureUnlockUtilsCommand : TimedCommand
    {
        [Inject]
        public JsonFeatureUnlockQuestDataService JsonFeatureUnlockQuestDataService { private get; set; }

        [Inject]
        public FeatureUnlockUtils FeatureUnlockQuestUtils { private get; set; }

        protected override void OnExecute()
        {
            FeatureUnlockQuestProgression data = JsonFeatureUnlockQuestDataService.GetData("LocalFeatureUnlockQuestProgression");
            FeatureUnlockQuestUtils.ConfigureFeatureUnlockProgression(data);
        }
    }
}
