/*
 * A quest goal whose target is Count; it keeps the base answer of not completable in combat.
 */
namespace BravoNor.Core.Data
{
    /// <summary>
    /// Counts decks saved.
    /// </summary>
    public class SaveTeamQuestEventConfig : QuestEventConfig
    {
        public int Count;

        /// <summary>
        /// Count is returned as set, so a Count of 0 gives a goal of 0.
        /// </summary>
        public override int GetGoal()
        {
            return Count;
        }
    }
}
