/*
 * Queues popup configs, with pop, clear and an empty check.
 */
namespace BravoNor.Quests
{
    public interface QuestPopupQueue
    {
        void QueuePopup(QuestPopupConfig config);

        bool IsEmpty();

        QuestPopupConfig Pop();

        void Clear();
    }
}
