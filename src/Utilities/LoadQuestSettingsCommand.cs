/*
 * A timed command that loads the local quest progression asset from a fixed resource path and
 * makes it the active local progression in the injected quest settings.
 */
using BravoNor.Game;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Quests;

namespace BravoNor.Utilities
{
    public class LoadQuestSettingsCommand : TimedCommand
    {
        public const string QUEST_SETTINGS_PATH = "Quests/LocalQuestProgression";

        [Inject]
        public HeroesQuestSettings HeroesQuestSettings { private get; set; }
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        protected override void OnExecute()
        {
            LinearQuestProgression linearQuestProgression = ResourceLoader.LoadResource<LinearQuestProgression>(QUEST_SETTINGS_PATH);
            // Every execution sets the active progression again from whatever the loader returned.
            HeroesQuestSettings.SetActiveLocalQuestProgression(linearQuestProgression);
        }
    }
}
