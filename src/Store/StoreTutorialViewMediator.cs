/*
 * Drives the in-store tutorial once offers arrive. When offers load and the tutorial should not
 * show, it removes the HUD override and all of its listeners. Otherwise it moves the scrim to the
 * tutorial offer's row in the packs placement, starts the guide messages, locks store scrolling
 * and reports the tutorial as seen. When the messages finish the overlay is shown, and any
 * purchase attempt restores the HUD and scrolling and hides the overlay.
 */
using BravoNor.Common;
using BravoNor.Purchasing;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using System;
using System.Collections.Generic;

namespace BravoNor.Store
{
    public class StoreTutorialViewMediator : Mediator
    {
        [Inject]
        public StoreTutorialView View { private get; set; }

        [Inject]
        public CrazyDaveMessageRunner MessageRunner { private get; set; }

        [Inject]
        public StoreTutorialModel StoreTutorialModel { private get; set; }

        [Inject]
        public HandlePurchaseOrPopGemStoreSignal PurchaseAttemptedSignal { private get; set; }

        [Inject]
        public OnOffersLoadedSignal OnOffersLoadedSignal { private get; set; }

        [Inject]
        public ChangeStoreScrollabilitySignal ChangeStoreScrollabilitySignal { private  get; set; }

        [Inject]
        public StoreTutorialSeenSignal StoreTutorialSeenSignal { private get; set; }

        [Inject]
        public RemoveOverrideTopHudConfigSignal RemoveOverrideTopHudConfigSignal { private get; set; }

        public override void OnRegister()
        {
            OnOffersLoadedSignal.AddListener(HandleOffersLoaded);
            MessageRunner.CompleteSignal.AddListener(HandleMessagesComplete);
            PurchaseAttemptedSignal.AddListener(HandlePurchaseAttempted);
        }

        public override void OnRemove()
        {
            RemoveListeners();
        }

        private void RemoveListeners()
        {
            OnOffersLoadedSignal.RemoveListener(HandleOffersLoaded);
            MessageRunner.CompleteSignal.RemoveListener(HandleMessagesComplete);
            PurchaseAttemptedSignal.RemoveListener(HandlePurchaseAttempted);
        }

        private void HandleOffersLoaded(StoreOffers offers)
        {
            // This check and GetTutorialOffer read the holder's cached offers; only the row lookup
            // below uses the offers argument.
            if (!StoreTutorialModel.ShouldShowStoreTutorial())
            {
                RemoveOverrideTopHudConfigSignal.Dispatch();
                // With every listener removed, this mediator ignores later loads, messages and
                // purchases.
                RemoveListeners();
                return;
            }

            StoreOffer tutorialOffer = StoreTutorialModel.GetTutorialOffer();
            IList<StoreOffer> offersByPlacement = offers.GetOffersByPlacement(StoreOffers.PACKS_PLACEMENT);
            // An offer outside the packs placement also gives -1 and falls back to row 0.
            int index = Math.Max(offersByPlacement.IndexOf(tutorialOffer), 0); // if we've already purchased the pack, index will be -1

            View.SetScrimToPositionInStore(index);
            // Only this listener is dropped, so the purchase and message-complete handlers stay
            // active for the rest of the tutorial.
            OnOffersLoadedSignal.RemoveListener(HandleOffersLoaded);
            MessageRunner.Start(View.GetMessageList());
            ChangeStoreScrollabilitySignal.Dispatch(false);
            StoreTutorialSeenSignal.Dispatch();
        }

        /// <summary>
        /// Both arguments are ignored: any purchase attempt ends the tutorial.
        /// </summary>
        private void HandlePurchaseAttempted(string arg1, Action arg2)
        {
            RemoveOverrideTopHudConfigSignal.Dispatch();
            RemoveListeners();
            ChangeStoreScrollabilitySignal.Dispatch(true);
            View.Hide();
        }

        private void HandleMessagesComplete()
        {
            // Removed at once, so a later completion from the same runner does not show the
            // overlay again.
            MessageRunner.CompleteSignal.RemoveListener(HandleMessagesComplete);
            View.Show();
        }
    }
}
