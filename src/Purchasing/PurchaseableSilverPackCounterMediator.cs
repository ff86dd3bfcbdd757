/*
 * Keeps the view's count up to date. The count comes from SilverCardsInfoProvider as the number of
 * packs current silver can buy. It is set on registration and again on each
 * PlayerInventoryModifiedSignal.
 */
using BravoNor.Inventory;
using strange.extensions.mediation.impl;

namespace BravoNor.Purchasing
{
    public class PurchaseableSilverPackCounterMediator : Mediator
    {
        [Inject]
        public PurchaseableSilverPackCounterView View { private get; set; }
        [Inject]
        public SilverCardsInfoProvider SilverCardsInfoProvider { private get; set; }
        [Inject]
        public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        public override void OnRegister()
        {
            PlayerInventoryModifiedSignal.AddListener(UpdateCount);
            // Called directly as well, because the signal only reports later changes.
            UpdateCount();
        }

        public override void OnRemove()
        {
            // Unsubscribing on removal stops updates from reaching a view that is gone.
            PlayerInventoryModifiedSignal.RemoveListener(UpdateCount);
        }

        private void UpdateCount()
        {
            View.SetCount(SilverCardsInfoProvider.GetNumberOfPacksWeCanBuyWithCurrentSilverCurrency());
        }
    }
}
