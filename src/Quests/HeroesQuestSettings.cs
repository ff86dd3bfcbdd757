/*
 * Gets and sets whether quests are enabled and the active local linear progression, and reads the
 * max active quests and a test reminder delay.
 */
using BravoNor.Game;

namespace BravoNor.Quests
{
    public interface HeroesQuestSettings
    {
        bool IsQuestsEnabled();
        void SetQuestsEnabled(bool isQuestsEnabled);
        int GetMaxActiveQuests();
        int GetTestOverrideReminderDelay();
        void SetActiveLocalQuestProgression(LinearQuestProgression progressionData);
        LinearQuestProgression GetActiveLocalQuestProgression();
    }
}
