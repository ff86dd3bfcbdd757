using System;
using System.Collections.Generic;


namespace BravoNor.Quests
{
    /// <summary>
    /// Serializable settings for the feature-unlock quests. MaxActiveQuests defaults to 1.
    /// TestOverrideReminderDelay defaults to -1.
    /// </summary>
    [Serializable]
    public class FeatureUnlockQuestProgression
    {
        public bool QuestsEnabled;
        public int MaxActiveQuests = 1;
        public List<FeatureUnlockQuestMapping> Quests;
        
        public int TestOverrideReminderDelay = -1;
        
        [Serializable]
        public class FeatureUnlockQuestMapping
        {
            // Amount of games played prior to the start of a match where this message will be shown at the start.
            public int GamesPlayedToShow;

            // Describes if a quest must be completed before this one can be started. Used to build questchains.
            public bool IsDependsOnPrevious;

            // The Quest Id for the quest template scriptable object corresponding to this quest.
            public string QuestId;

            // The localization key to display as the toast message
            public string ToastMessage;
            
            // The name of a sprite to use on the toast
            public string ToastImageName;

            // The funnel number for this quest
            public int FunnelNumber;
        }
    }
}
