/*
 * Holds pending quest popups in two FIFO queues, one for new-quest popups and one for every other
 * type. Pop drains all progress and completion popups before any new-quest popup. For example,
 * queuing New A, Progress B, then Completed C pops B, then C, then A.
 */
using System.Collections.Generic;

namespace BravoNor.Quests
{
    public class HeroesQuestPopupQueue : QuestPopupQueue
    {
        /// <summary>
        /// Receives every type except New and HeroNew, including Invalid.
        /// </summary>
        private readonly Queue<QuestPopupConfig> ProgressPopups = new Queue<QuestPopupConfig>();
        private readonly Queue<QuestPopupConfig> NewQuestPopups = new Queue<QuestPopupConfig>();


        public void QueuePopup(QuestPopupConfig config)
        {
            Queue<QuestPopupConfig> queue = GetQueueForConfig(config);
            queue.Enqueue(config);
        }

        public bool IsEmpty()
        {
            return ProgressPopups.Count == 0 && NewQuestPopups.Count == 0;
        }

        /// <summary>
        /// Returns null once both queues are empty.
        /// </summary>
        public QuestPopupConfig Pop()
        {
            if (ProgressPopups.Count > 0)
            {
                return ProgressPopups.Dequeue();
            }

            if (NewQuestPopups.Count > 0)
            {
                return NewQuestPopups.Dequeue();
            }

            return null;
        }

        public void Clear()
        {
            ProgressPopups.Clear();
            NewQuestPopups.Clear();
        }

        private Queue<QuestPopupConfig> GetQueueForConfig(QuestPopupConfig config)
        {
            switch (config.QuestPopupType)
            {
                case QuestPopupTypeViewArg.QuestPopupType.New:
                case QuestPopupTypeViewArg.QuestPopupType.HeroNew:
                    return NewQuestPopups;
                default:
                    return ProgressPopups;
            }
        }
    }
}
