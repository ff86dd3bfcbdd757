/*
 * Debug command that forces a quest to completion. It records every event of the quest at its full
 * goal, dispatches a completion check, then signals pending quests to be turned in.
 */
using BravoNor.Core.Services;

namespace BravoNor.Quests {
	public class CheatCompleteQuestCommand : Application.HeroesCommand {
		[Inject]
		public string QuestId { private get; set; }

		[Inject]
		public QuestProgressRecorder QuestProgressRecorder { private get; set; }

		[Inject]
		public QuestDataService QuestDataService { private get; set; }

		[Inject]
		public CheckQuestCompletionSignal CheckQuestCompletionSignal { private get; set; }

		[Inject]
		public TurnInPendingQuestsSignal TurnInPendingQuestsSignal { private get; set; }

		public override void Execute() {
			var quest = QuestDataService.GetQuest(QuestId);

			foreach (var questEvent in quest.QuestEvents) {
				QuestProgressRecorder.RecordQuestProgress(QuestId, questEvent.EventId, questEvent.GetGoal());
			}
			CheckQuestCompletionSignal.Dispatch(QuestId, false);
			TurnInPendingQuestsSignal.Dispatch();
		}
	}
}
