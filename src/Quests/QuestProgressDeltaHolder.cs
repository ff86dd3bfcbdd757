/*
 * Adds a check for whether a sync is needed to the progress holder.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public interface QuestProgressDeltaHolder : QuestProgressHolder
    {
        bool NeedsSync();
    }
}
