/*
 * Progresses reach-PvP-rank quest events using the injected current rank. The extra clause passes
 * when that rank is at least the event's Rank; for example, rank 5 meets a required 3.
 */
using BravoNor.Core.Data;
using BravoNor.Inventory;
using strange.extensions.injector.api;

namespace BravoNor.Quests
{
    public class ProgressPvpRankQuestsCommand : CheckOutOfGameQuestCommand<ReachPvPRankQuestEventConfig>
    {
        [Inject]
        public int CurrentPlayerRank { private get; set; }

        protected override bool AdditionalClauses(QuestEventConfig questEvent)
        {
            return CurrentPlayerRank >= ((ReachPvPRankQuestEventConfig) questEvent).Rank;
        }
    }
}
