/*
 * Gets, sets or clears a single QuestProgress.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public interface QuestProgressHolder
    {
        QuestProgress GetProgress();
        void SetProgress(QuestProgress progress);
        void ClearProgress();
    }
}
