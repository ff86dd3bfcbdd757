/*
 * Collects rewards using args typed on QuestRewardTweenTweenUtil.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public interface IQuestRewardTweenUtil
    {
        void CollectRewards(QuestRewardTweenTweenUtil.RewardCollectionArgs args);
    }
}
