/*
 * A Unity component that exposes inspector-set quest settings through the HeroesQuestSettings
 * interface. It also holds, at runtime, the LinearQuestProgression that is currently active.
 */
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.Quests
{
    public class HeroesQuestSettingsComponent : MonoBehaviour, HeroesQuestSettings
    {
        /// <summary>
        /// The default of 2 is the inspector starting value. GetMaxActiveQuests returns whatever is
        /// set here.
        /// </summary>
        public int MaxActiveQuests = 2;

        public int TestOverrideReminderDelay = -1;

        public bool QuestsEnabled;

        /// <summary>
        /// This is not serialized, so it stays null until SetActiveLocalQuestProgression is called.
        /// </summary>
        private LinearQuestProgression CurrentLocalQuestProgression;

        public bool IsQuestsEnabled()
        {
            return QuestsEnabled;
        }

        public void SetQuestsEnabled(bool isQuestsEnabled)
        {
            QuestsEnabled = isQuestsEnabled;
        }

        public int GetMaxActiveQuests()
        {
            return MaxActiveQuests;
        }

        public int GetTestOverrideReminderDelay()
        {
            return TestOverrideReminderDelay;
        }

        public void SetActiveLocalQuestProgression(LinearQuestProgression progressionData)
        {
            CurrentLocalQuestProgression = progressionData;
        }

        public LinearQuestProgression GetActiveLocalQuestProgression()
        {
            return CurrentLocalQuestProgression;
        }
    }
}
