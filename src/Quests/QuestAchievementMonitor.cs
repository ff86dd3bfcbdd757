/*
 * Keeps a lookup from quest name to achievement. The lookup is rebuilt from a mapping list and
 * queried by quest id, returning null when the quest has no entry.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
namespace BravoNor.Quests
{
	public class QuestAchievementMonitor
	{
		readonly Dictionary<string, Achievement> QuestAchievementMap = new Dictionary<string, Achievement>();
		[Inject]
		public ChannelLogger Logger { private get; set; }

		public void SetQuestAchievementMapping(QuestAchievementMappingList questAchievementMappingList)
		{
			// Clearing first means each call replaces the previous mapping rather than adding to
			// it.
			QuestAchievementMap.Clear();
			foreach (var pair in questAchievementMappingList.Mappings)
			{
				Logger.LogVerbose("QUESTS", $"Adding achievement {pair.Achievement} for quest {pair.Quest}");
				// The key is the quest component's object name. Two mappings whose quests share a
				// name make Dictionary.Add throw ArgumentException.
				QuestAchievementMap.Add(pair.Quest.name, pair.Achievement);
			}
		}

		public Achievement? GetAchievementForQuest(string questId)
		{
			Achievement achievement;
			if (QuestAchievementMap.TryGetValue(questId, out achievement))
			{
				return achievement;
			}
			return null;
		}
	}
}
