/*
 * Two crafting quest checks built on the shared out-of-game quest loop, each using the injected
 * crafting data's amount as the progress increment. The general check matches craft-cards events
 * by transaction type. The specific-card check also requires the crafted card's id to equal the
 * event's card id.
 */
using BravoNor.Core.Data;

namespace BravoNor.Inventory {
	public class ProgressCraftingQuestSignal : strange.extensions.signal.impl.Signal<CraftingData> { }

	public class CheckCraftingQuestsCommand : CheckOutOfGameQuestCommand<CraftCardsQuestEventConfig> {
		[Inject]
		public CraftingData Data { private get; set; }

		protected override int GetQuestIncrement() {
			return Data.Amount;
		}

		protected override bool AdditionalClauses(QuestEventConfig questEvent) {
			return Data.TransactionType == ((CraftCardsQuestEventConfig)questEvent).TransactionType;
		}
	}

	public class CheckCraftSpecificCardQuestsCommand : CheckOutOfGameQuestCommand<CraftSpecificCardQuestEventConfig> {
		[Inject]
		public CraftingData Data { private get; set; }

		protected override int GetQuestIncrement() {
			return Data.Amount;
		}

		protected override bool AdditionalClauses(QuestEventConfig questEvent) {
			var specificCardEvent = (CraftSpecificCardQuestEventConfig)questEvent;
			if (Data.TransactionType != specificCardEvent.TransactionType) {
				return false;
			}

			// Both tests must pass, so a matching transaction on a different card adds no
			// progress.
			if (Data.CardGuid != specificCardEvent.CardId) {
				return false;
			}

			return true;
		}
	}
}
