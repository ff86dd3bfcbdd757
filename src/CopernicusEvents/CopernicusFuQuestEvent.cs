/*
 * Plain data record for a funnel quest event, holding its funnel number, reward type and
 * completion time.
 */
namespace BravoNor.CopernicusEvents
{
	public class CopernicusFuQuestEvent
	{
		public string QuestID;
		public string QuestName;
		public string QuestDescription;
		public int FunnelNumber;
		public string RewardType;
		public int TimeToComplete;
		public string EventType;
	}
}
