/*
 * Plain data for one quest popup: its type, quest id, progress values and reward.
 * HeroQuestChainProgress is read only for hero popup types.
 */
using BravoNor.Engine.Data;
using static BravoNor.Engine.Data.QuestProgression;
using BravoNor.Quests.HeroQuest;

namespace BravoNor.Quests
{
    public class QuestPopupConfig
    {
        public string QuestId;
        public QuestPopupTypeViewArg.QuestPopupType QuestPopupType;
        public HeroQuestChainProgress HeroQuestChainProgress;
        public bool TapToContinue;
        public int InitialProgress;
        public int FinalProgress;
        public int GoalProgress;
        public QuestReward Reward;
    }
}
