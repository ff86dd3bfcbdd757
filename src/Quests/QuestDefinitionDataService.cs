/*
 * Loads QuestDefinition assets from JSON under RELATIVE_PATH and turns them into runtime quest
 * configs. A missing file gives null, which Exists and GetQuest build on, and the refresh-time
 * calls pass straight through to the injected QuestRefreshTimeKeeper.
 */
using BravoNor.Core.Services;
using BravoNor.Game;
using System;
using BravoNor.Quests.QuestConstraints;

namespace BravoNor.Quests
{
    public class QuestDefinitionDataService : JsonDataService<QuestDefinition>, QuestDataService
    {
        public const string RELATIVE_PATH = "DataAssets/Quests/QuestDefinitions/";

        [Inject]
        public QuestRefreshTimeKeeper QuestRefreshTimeKeeper { private get; set; }

        public QuestDefinition GetDataForQuest(string questId)
        {
            try
            {
                // GetData throws MissingJsonException when no file matches, which is turned into
                // null here.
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

        public bool Exists(string questId)
        {
            return GetDataForQuest(questId) != null;
        }

        public Core.Data.QuestConfig GetQuest(string questId)
        {
            var questData = GetDataForQuest(questId);
            if (questData == null)
            {
                // An unknown quest yields an empty QuestConfig rather than null.
                return new Core.Data.QuestConfig();
            }

            var config = questData.ToQuestConfig();
            // A config that already has an id is returned as built.
            if(!string.IsNullOrEmpty(config.QuestId))
            {
                return config;
            }

            // Otherwise the requested id is used for the config and for each of its events that
            // has no id.
            config.QuestId = questId;
            foreach(var questEvent in config.QuestEvents)
            {
                if(string.IsNullOrEmpty(questEvent.QuestId))
                {
                    questEvent.QuestId = questId;
                }    
            }

            return config;
        }

        public TimeSpan NextQuestTime()
        {
            return QuestRefreshTimeKeeper.NextQuestTime();
        }

        public void SetRefreshTime(long nextAvailable)
        {
            QuestRefreshTimeKeeper.SetRefreshTime(nextAvailable);
        }
    }
}
