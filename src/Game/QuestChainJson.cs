/*
 * Serializable data shape for a quest chain, holding its id, its rewards and the localization key
 * for its overview text.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Game
{
    [System.Serializable]
    public class QuestChainJson
    {
        public string Id;
        public QuestReward Rewards;
        public string OverviewLocKey;
    }
}
