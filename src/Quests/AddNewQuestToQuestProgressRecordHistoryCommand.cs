/*
 * Seeds the progress record history with a fresh entry for the injected quest id, holding its
 * target hero, total goal and reward.
 */
using BravoNor.Core.Services;
using BravoNor.Engine.Data;

namespace BravoNor.Quests {
	public class AddNewQuestToQuestProgressRecordHistoryCommand : strange.extensions.command.impl.Command {
		[Inject]
		public string QuestId { private get; set; }

		[Inject]
		public QuestProgressUtils QuestProgressUtils { private get; set; }

		[Inject]
		public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

		[Inject]
		public QuestProgressRecordHistory QuestProgressRecordHistory { private get; set; }

		[Inject]
		public QuestProvider QuestProvider { private get; set; }

		public override void Execute() {
			var questReward = QuestProvider.GetQuestReward(QuestId);

			// Both progression states start as not started and both progress counts start at zero,
			// so the entry describes a quest with no progress yet.
			QuestProgressRecordHistory.AddRecord(QuestId, QuestProgressUtils.GetTargetHero(QuestId), 
				QuestProgression.ProgressionState.NotStarted, 0, QuestProgression.ProgressionState.NotStarted, 
				0, QuestDefinitionUtils.GetTotalQuestGoal(QuestId), questReward);
		}
	}
}
