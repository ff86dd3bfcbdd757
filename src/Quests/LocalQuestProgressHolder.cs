/*
 * Declares three persisters for QuestProgress that share the base class's storage and differ only
 * in the file name each returns. This keeps the full progress, the progress delta and the sync
 * record apart.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Quests
{
    public class LocalQuestProgressPersister : AbstractIdentityBasedPersister<QuestProgress>
    {
        protected override string GetFileName()
        {
            return "QuestProgress";
        }
    }

    public class LocalQuestProgressDeltaPersister : AbstractIdentityBasedPersister<QuestProgress>
    {
        protected override string GetFileName()
        {
            return "QuestProgressDelta";
        }
    }

    public class LocalQuestProgressSyncPersister : AbstractIdentityBasedPersister<QuestProgress>
    {
        protected override string GetFileName()
        {
            return "QuestProgressSyncInProgress";
        }
    }
}
