/*
 * A plain data record for one hero's place in their quest chain. It is produced by
 * HeroQuestProgressService and wrapped by HeroQuestPanelView.PanelDataArgs.
 */
namespace BravoNor.Quests
{
    public class HeroQuestChainProgress
    {
        public string HeroId;

        public QuestChainStatus ChainProgressStatus;

        /// <summary>
        /// Zero-based position in the chain. It equals TotalQuestsInChain when the chain is
        /// complete and is -1 when the hero has no chain data.
        /// </summary>
        public int CurrentQuestIndex;

        public int TotalQuestsInChain;

        public string CurrentQuestId;

        public string OverviewLocKey;

        /// <summary>
        /// Formats every field on one line, for logging and debugging.
        /// </summary>
        public override string ToString()
        {
            return $"HeroId: {HeroId}, Status: {ChainProgressStatus}, Index: {CurrentQuestIndex}, Total: {TotalQuestsInChain}, QuestId: {CurrentQuestId}, Overview Loc Key: {OverviewLocKey}";
        }
    }
}
