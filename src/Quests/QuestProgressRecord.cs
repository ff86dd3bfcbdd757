/*
 * Describes one quest progress change: state and progress before and after, the total needed, the
 * reward and a hero id. ToString omits the required total and the reward, so log lines show only
 * id, hero and both state and progress pairs.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public class QuestProgressRecord
    {
        public string QuestId;
        public string HeroIdIfHeroQuest;
        public QuestProgression.ProgressionState InitialState;
        public int InitialProgressAmount;
        public QuestProgression.ProgressionState FinalState;
        public int FinalProgressAmount;
        public int TotalProgressRequiredToComplete;
        public QuestReward QuestReward;

        public override string ToString()
        {
            return string.Format(
                "QuestProgressRecord [QuestId = '{0}', HeroIdIfHeroQuest = '{1}', InitialState = '{2}', InitialProgressAmount = '{3}', FinalState = '{4}', FinalProgressAmount = '{5}']",
                QuestId, HeroIdIfHeroQuest, InitialState, InitialProgressAmount, FinalState, FinalProgressAmount);
        }
    }
}
