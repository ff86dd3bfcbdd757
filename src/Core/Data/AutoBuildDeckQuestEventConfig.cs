/*
 * The quest goal is the configured Count of decks to auto-build, which is zero when unset.
 */
namespace BravoNor.Core.Data
{
    /// <summary>
    /// Counts decks auto-built.
    /// </summary>
    public class AutoBuildDeckQuestEventConfig : QuestEventConfig
    {
        public int Count;

        public override int GetGoal()
        {
            return Count;
        }
    }
}
