/*
 * Displays all queued popups and takes a completion callback.
 */
using System;

namespace BravoNor.Quests
{
    public interface QuestPopupDisplayer
    {
        void DisplayAllQueuedPopups(Action onComplete);
    }
}
