/*
 * Shared loop that turns an out-of-game action into quest progress. Subclasses pick the quest
 * event type through T and narrow the matches with AdditionalClauses and GetQuestIncrement.
 * Execute does nothing without an identity. Otherwise it walks every active quest that can still
 * progress. For each event of type T that passes the clauses, it records progress by the increment
 * and dispatches a completion check.
 */
using BravoNor.Application;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Identity;
using BravoNor.Quests;

namespace BravoNor.Inventory {
	public class CheckOutOfGameQuestCommand<T> : HeroesCommand where T : QuestEventConfig {
		[Inject]
		public QuestDataService QuestDataService { private get; set; }

		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		[Inject]
		public CheckQuestCompletionSignal CheckQuestCompletionSignal { private get; set; }

		[Inject]
		public QuestProgressUtils QuestProgressUtils { private get; set; }

		[Inject]
		public QuestProvider QuestProvider { private get; set; }

		[Inject]
		public RecordQuestProgressSignal RecordQuestProgressSignal { private get; set; }
		
		public override void Execute() {
			if (!IdentityProvider.HasIdentity()) {
				return;
			}
			
			var quests = QuestProvider.GetActiveQuests();

			foreach (var questId in quests) {
				var questConfig = QuestDataService.GetQuest(questId);
				if (!QuestProgressUtils.CanProgress(questId)) {
					continue;
				}
				foreach (var questEvent in questConfig.QuestEvents) {
					var castedEvent = questEvent as T;
					// The type test runs first and short-circuits, so subclass overrides can cast
					// the event to their own config type without failing.
					if (castedEvent == null || !AdditionalClauses(questEvent)) {
						continue;
					}

					RecordQuestProgressSignal.Dispatch(questEvent, GetQuestIncrement());
					CheckQuestCompletionSignal.Dispatch(questEvent.QuestId, false);
				}
			}
		}

		protected virtual bool AdditionalClauses(QuestEventConfig questEvent) {
			return true;
		}

		/// <summary>
		/// Default of one per matching event; subclasses return amounts taken from their injected
		/// data.
		/// </summary>
		protected virtual int GetQuestIncrement() {
			return 1;
		}
	}
}
