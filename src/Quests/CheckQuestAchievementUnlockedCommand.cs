/*
 * Unlocks the achievement tied to the injected quest id, if there is one. Nothing happens while
 * the Achievements feature toggle is off. A quest with no mapped achievement is only logged, and
 * every branch writes a verbose QUESTS log line.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Utilities;

namespace BravoNor.Quests
{
	public class CheckQuestAchievementUnlockedCommand : HeroesCommand
	{
		[Inject]
		public string QuestId { private get; set; }

		[Inject]
		public QuestAchievementMonitor QuestAchievementMonitor { private get; set; }

		[Inject]
		public AchievementManager AchievementManager { private get; set; }

		[Inject]
		public FeatureTogglesInterface Toggles { private get; set; }

		[Inject]
		public Engine.ChannelLogger Logger { private get; set; }

		public override void Execute()
		{
			Logger.LogVerbose("QUESTS", $"Checking for achievement for quest '{QuestId}'");
			
			if (!Toggles.IsEnabled("Achievements"))
			{
				Logger.LogVerbose("QUESTS", $"Skipping due to achievement toggle being disabled");
				return;
			}

			var achievement = QuestAchievementMonitor.GetAchievementForQuest(QuestId);
			// The monitor returns a nullable value; no value means the quest has no achievement.
			if (achievement.HasValue)
			{
				Logger.LogVerbose("QUESTS", $"Unlocking achievement '{achievement.Value}'");
				AchievementManager.Unlock(achievement.Value);
			}
			else
			{
				Logger.LogVerbose("QUESTS", $"No achievement associated with '{QuestId}'");
			}
		}
	}
}
