/*
 * Signal whose parameters choose whether popups are queued for hero quests, non-hero quests, or
 * both.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
    public class QueueQuestPopupsFromCondensedQuestRecordHistorySignal : Signal<QueuePopupsFromRecordHistoryParams>
    {
    }

    public class QueuePopupsFromRecordHistoryParams
    {
        public bool QueueHeroQuests;
        public bool QueueNonHeroQuests;
    }
}
