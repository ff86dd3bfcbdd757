/*
 * Plain data record for a quest event, carrying separate gem, silver and spark reward amounts next
 * to a reward type.
 */
namespace BravoNor.CopernicusEvents
{
	public class CopernicusQuestEvent
	{
		public string QuestID;
		public string QuestName;
		public string QuestDescription;
		public string RewardType;
		public int GemRewardGemAmount;
		public int SilverRewardAmount;
		public int SparkRewardAmount;
		public int TimeToComplete;
		public string EventType;
	}
}
