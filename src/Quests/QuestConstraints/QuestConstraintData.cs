/*
 * Base of the quest constraint data types; each one exposes a name.
 */
namespace BravoNor.Quests.QuestConstraints
{
    public interface QuestConstraintData
    {
        string GetName();
    }
}
