/*
 * Progresses card-gaining quest events by the sum of every card count in the local player
 * inventory. For example, counts of 2 and 3 add 5.
 */
using BravoNor.Engine.Data;
using BravoNor.Core.Data;

namespace BravoNor.Inventory {
  public class CheckQuestInventoryCommand : CheckOutOfGameQuestCommand<GainCardsQuestEventConfig> {
    [Inject]
    public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

    protected override int GetQuestIncrement() {
      PlayerInventory playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
      int amount = 0;
      foreach (var card in playerInventory.Cards) {
        amount += card.Value;
      }
      return amount;
    }
  }
}
