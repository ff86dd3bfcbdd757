/*
 * Signal and command pair whose only job is emptying the quest progress record history.
 */
namespace BravoNor.Quests {
	public class ClearQuestRecordHistorySignal : strange.extensions.signal.impl.Signal { }

	public class ClearQuestRecordHistoryCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public QuestProgressRecordHistory QuestProgressRecordHistory { private get; set; }

		public override void Execute() {
			QuestProgressRecordHistory.Clear();
		}
	}
}
