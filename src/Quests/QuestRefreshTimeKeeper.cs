/*
 * Keeps a quest refresh moment parsed from a Unix millisecond timestamp and reports the time left
 * until it, which goes negative once it has passed.
 */
namespace BravoNor.Quests;

using System;

public class QuestRefreshTimeKeeper
{
	public DateTime RefreshTime;

	public virtual global::System.TimeSpan NextQuestTime()
	{
		DateTime uTCNow = DateTime.UtcNow;
		global::System.TimeSpan result = RefreshTime - uTCNow;
		return result;
	}

	public void SetRefreshTime(long nextAvailable)
	{
		RefreshTime = FromUnixTime(nextAvailable);
	}

	public DateTime FromUnixTime(long unixTime)
	{
		DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		// The input is in milliseconds, so 86400000 gives midnight UTC on 2 January 1970.
		return dateTime.AddMilliseconds(unixTime);
	}
}
