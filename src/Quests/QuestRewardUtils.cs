/*
 * Derives reward categories, amounts and display text from a QuestReward, and builds a QuestReward
 * from quest data.
 */
namespace BravoNor.Quests;

using System;
using System.Collections.Generic;
using System.Linq;
using global::BravoNor.Engine.Data;

public class QuestRewardUtils
{
	public const int MAX_AWARD_TYPES = 5;

	/// <summary>
	/// The types are added in the fixed order Gems, Silver, Sparks, Pack, Card, then padded with
	/// None. For example, gems 10 with nothing else and an expected count of 3 gives [Gems, None,
	/// None]. If more types are present than expected, the list is longer than expectedRewardTypes.
	/// </summary>
	public static List<QuestRewardType> GetRewardTypes(QuestReward reward, int expectedRewardTypes)
	{
		List<QuestRewardType> list = new List<QuestRewardType>();
		if (reward.gems > 0)
		{
			list.Add(QuestRewardType.Gems);
		}
		if (reward.silver > 0)
		{
			list.Add(QuestRewardType.Silver);
		}
		if (reward.sparks > 0)
		{
			list.Add(QuestRewardType.Sparks);
		}
		if (reward.pack.Count > 0)
		{
			list.Add(QuestRewardType.Pack);
		}
		// A null cardId or a cardId of -1 both mean there is no card.
		if (reward.cardId.GetValueOrDefault(-1) != -1)
		{
			list.Add(QuestRewardType.Card);
		}
		while (list.Count < expectedRewardTypes)
		{
			list.Add(QuestRewardType.None);
		}
		return list;
	}

	/// <summary>
	/// None and Card show no amount text. Other types show their amount, so 25 silver becomes "25".
	/// </summary>
	public static string GetRewardString(QuestReward reward, QuestRewardType rewardType)
	{
		return rewardType switch
		{
			QuestRewardType.None => string.Empty, 
			QuestRewardType.Card => string.Empty, 
			_ => GetRewardAmount(reward, rewardType).ToString(), 
		};
	}

	public static int GetRewardAmount(QuestReward reward, QuestRewardType rewardType)
	{
		return rewardType switch
		{
			QuestRewardType.None => 0, 
			QuestRewardType.Gems => reward.gems, 
			QuestRewardType.Silver => reward.silver, 
			QuestRewardType.Sparks => reward.sparks, 
			QuestRewardType.Pack => reward.pack.Count, 
			QuestRewardType.Card => 1, 
			_ => throw new ArgumentOutOfRangeException(), 
		};
	}

	/// <summary>
	/// Uses the structured Rewards when present. Otherwise it wraps the plain Reward number as a
	/// gems-only reward.
	/// </summary>
	public static QuestReward PullQuestRewardFromClientQuestData(ClientQuestData questData)
	{
		QuestReward rewards = questData.Rewards;
		if (rewards != null)
		{
			return rewards;
		}
		int reward = questData.Reward;
		rewards = new QuestReward();
		rewards.gems = reward;
		return rewards;
	}
}
