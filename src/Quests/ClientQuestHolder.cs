/*
 * Holds the client's active quests and the ids of heroes whose quest chains are complete, and
 * answers lookups over them. Quests is a public list that can be changed directly. The completed
 * chains are replaced wholesale through SetCompletedHeroChains.
 */
using BravoNor.Engine.Data;
using System.Collections.Generic;

namespace BravoNor.Quests
{
	public class ClientQuestHolder
	{
		public readonly List<ClientQuestData> Quests = new List<ClientQuestData>();

		private readonly List<string> CompletedHeroChains = new List<string>();

		public ClientQuestHolder() { }

		public virtual void SetCompletedHeroChains(IEnumerable<string> completedChains)
		{
			CompletedHeroChains.Clear();
			CompletedHeroChains.AddRange(completedChains);
		}

		public virtual List<string> GetActiveNonHeroQuests()
		{
			var activeNonHeroQuests = new List<string>();

			foreach (var quest in Quests)
			{
				if (quest.QuestType != QuestType.Hero)
				{
					activeNonHeroQuests.Add(quest.Id);
				}
			}

			return activeNonHeroQuests;
		}

		public virtual string GetActiveHeroQuest(string heroId)
		{
			foreach (var quest in Quests)
			{
				// Only the first quest for the hero is returned; null means the hero has no active
				// quest.
				if (quest.AssociatedHeroId == heroId)
				{
					return quest.Id;
				}
			}

			return null;
		}

		public virtual QuestChainStatus GetHeroChainStatus(string heroId)
		{
			// An active quest wins over a completed chain, so a hero in both counts as in
			// progress, and a hero in neither is locked.
			if (GetActiveHeroQuest(heroId) != null)
			{
				return QuestChainStatus.InProgress;
			}
			if (CompletedHeroChains.Contains(heroId))
			{
				return QuestChainStatus.Complete;
			}

			return QuestChainStatus.Locked;
		}
	}
}
