/*
 * Abstract mediator that runs a store screen. On register it shows a loading state and subscribes
 * to offer, inventory, scrolling and button signals. When offers arrive it rebuilds the view
 * through subclass hooks and then starts a check chain: it settles any unfulfilled purchase
 * receipts, then hands off to pack opening if packs are waiting, and only then enables
 * interaction. RequestInFlight and Ready are shared between purchase and fulfillment callbacks.
 * Subclasses supply the view, the per-placement GameObjects and the final layout steps.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.PackOpening;
using BravoNor.Purchasing;
using System;
using BravoNor.GameOver;
using BravoNor.Utilities;

namespace BravoNor.Store
{
    public abstract class StoreViewMediator : Mediator
    {
        /// <summary>
        /// Prefix joined with an offer's ImageName to form a Resources path. For example, "Banner"
        /// becomes "Prefabs/UI/Store/OfferImages/Banner".
        /// </summary>
        protected const string STORE_OFFER_IMAGES_BASE_PATH = "Prefabs/UI/Store/OfferImages/";

        protected abstract StoreView GetView();
        public abstract void FinishOnRegister();
        public abstract void FinishOnRemove();
        protected abstract void AddOffersToView(StoreOffers storeOffers);
        protected abstract void AddOfferGameObjectToView(string placement, StoreOffer storeOffer, GameObject offerView);
        protected abstract GameObject GameObjectForPlacement(string placement, StoreOffer storeOffer);

        /// <summary>
        /// One signal instance per mediator, handed to every offer view built in AddOffersToView,
        /// so any buy button in the store reaches HandleBuyButtonClicked.
        /// </summary>
        protected readonly BuyButtonClickedForSkuSignal BuyButtonClickedForSkuSignal = new BuyButtonClickedForSkuSignal();

        /// <summary>
        /// True while a purchase or fulfillment dispatch is waiting for its completion callback.
        /// OnUnfulfilledReceiptRegistered reads it.
        /// </summary>
        protected bool RequestInFlight;
        /// <summary>
        /// Written only through SetStoreInteractionEnabled. It becomes true only when the check
        /// chain finds no unfulfilled receipts and no unopened packs.
        /// </summary>
        protected bool Ready;

        [Inject]
        public ScreenLoader ScreenLoader { protected get; set; }
        [Inject]
        public ResourceInstantiator ResourceInstantiator { protected get; set; }
        [Inject]
        public RequestStoreContentSignal RequestStoreContentSignal { protected get; set; }
        [Inject]
        public OnOffersLoadedSignal OnOffersLoadedSignal { protected get; set; }
        [Inject]
        public OnOffersNotAvailableSignal OnOffersNotAvailableSignal { protected get; set; }
        [Inject]
        public HandlePurchaseOrPopGemStoreSignal HandlePurchaseOrPopGemStoreSignal { protected get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { protected get; set; }
        [Inject]
        public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { protected get; set; }
        [Inject]
        public UnopenedPacksService UnopenedPacksService { protected get; set; }
        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { protected get; set; }
        [Inject]
        public HandleFulfillAllUnfulfilledPurchasesSignal HandleFulfillAllUnfulfilledPurchasesSignal { protected get; set; }
        [Inject]
        public UnfulfilledReceiptRegisteredSignal UnfulfilledReceiptRegisteredSignal { protected get; set; }
        [Inject]
        public ChannelLogger Logger { protected get; set; }
        [Inject]
        public InitializePackOpeningSceneFromPlayerInventorySignal InitializePackOpeningSceneFromPlayerInventorySignal { protected get; set; }
        [Inject]
        public ChangeStoreScrollabilitySignal ChangeStoreScrollabilitySignal { protected get; set; }
        [Inject]
        public PackOpeningFinishedSignal PackOpeningFinishedSignal { protected get; set; }
        [Inject]
        public PersistentStoreModel PersistentStoreModel { protected get; set; }
        [Inject]
        public ShowStoreTabSignal ShowStoreTabSignal { protected get; set; }
        [Inject]
        public NotifyGameOverFlowCoordinatorExtraScreenClosedSignal NotifyGameOverFlowCoordinatorExtraScreenClosedSignal { protected get; set; }
        [Inject]
        public StringFormatter StringFormatter { private get; set; }
        [Inject]
        public CardSetCollectedCounterPlaceholderReplacer CardSetCollectedCounterPlaceholderReplacer { private get; set; }
        [Inject]
        public FocusOnSilverPackSkuSignal FocusOnSilverPackSkuSignal { private get; set; }

        private StoreView ViewField;
        /// <summary>
        /// Lazy accessor. GetView runs on first use and its result is cached. If GetView returns
        /// null, it is asked again on the next access.
        /// </summary>
        protected StoreView View
        {
            get
            {
                if (ViewField == null)
                {
                    ViewField = GetView();
                }

                return ViewField;
            }
        }

        /// <summary>
        /// The loading state and the waiting flag are set before any listener is added, so an early
        /// offers signal can clear them. FinishOnRegister runs last, after every subscription is in
        /// place. Any listener added here must also be removed in OnRemove.
        /// </summary>
        public override void OnRegister()
        {
            View.ShowLoading();

            PersistentStoreModel.IsWaitingForOffers = true;

            BuyButtonClickedForSkuSignal.AddListener(HandleBuyButtonClicked);
            OnOffersLoadedSignal.AddListener(OnOffersLoaded);
            OnOffersNotAvailableSignal.AddListener(OnOffersNotAvailable);
            PlayerInventoryModifiedSignal.AddListener(HandlePlayerInventoryUpdated);
            ChangeStoreScrollabilitySignal.AddListener(HandleChangeScrollability);
            View.CloseButtonPressedSignal.AddListener(OnCloseButtonPressed);
            View.GetOffersRetryButtonPressedSignal.AddListener(OnGetOffersRetryButtonPressed);
            FocusOnSilverPackSkuSignal.AddListener(HandleShowSilverPackSku);

            FinishOnRegister();
        }

        /// <summary>
        /// Adapter from the parameterless signal to the subclass hook.
        /// </summary>
        private void HandleShowSilverPackSku()
        {
            FocusOnFirstSilverCurrencySku();
        }

        /// <summary>
        /// Removes exactly the listeners added in OnRegister, then gives the subclass its teardown
        /// hook.
        /// </summary>
        public override void OnRemove()
        {
            BuyButtonClickedForSkuSignal.RemoveListener(HandleBuyButtonClicked);
            OnOffersLoadedSignal.RemoveListener(OnOffersLoaded);
            OnOffersNotAvailableSignal.RemoveListener(OnOffersNotAvailable);
            PlayerInventoryModifiedSignal.RemoveListener(HandlePlayerInventoryUpdated);
            ChangeStoreScrollabilitySignal.RemoveListener(HandleChangeScrollability);
            View.CloseButtonPressedSignal.RemoveListener(OnCloseButtonPressed);
            View.GetOffersRetryButtonPressedSignal.RemoveListener(OnGetOffersRetryButtonPressed);
            FocusOnSilverPackSkuSignal.RemoveListener(HandleShowSilverPackSku);

            FinishOnRemove();
        }

        protected void HandleChangeScrollability(bool isEnabled)
        {
            View.SetScrollingEnabled(isEnabled);
        }

        /// <summary>
        /// Existing offers are cleared first, so a second load (for example after a retry) does not
        /// duplicate views. Interaction stays disabled until the final check chain decides whether
        /// the store can become Ready.
        /// </summary>
        protected void OnOffersLoaded(StoreOffers storeOffers)
        {
            View.ClearExistingOffers();

            AddOffersToView(storeOffers);

            ShowStore();

            View.HideLoading();

            PersistentStoreModel.IsWaitingForOffers = false;

            CheckForFulfillmentAndReadyStoreWhenDone();
        }

        protected abstract void ShowStore();

        /// <summary>
        /// Shows the offline message and leaves Ready unchanged. The retry button leads back to a
        /// new request.
        /// </summary>
        protected void OnOffersNotAvailable()
        {
            View.HideLoading();
            PersistentStoreModel.IsWaitingForOffers = false;
            View.ShowOfflineMessage();
        }

        /// <summary>
        /// Undoes the offline state and dispatches a new content request. Whichever offers signal
        /// follows is handled by the listeners added in OnRegister.
        /// </summary>
        protected void OnGetOffersRetryButtonPressed()
        {
            View.HideOfflineMessage();
            View.ShowLoading();
            PersistentStoreModel.IsWaitingForOffers = true;
            GetStoreOffers();
        }

        protected void SetStoreInteractionEnabled(bool isEnabled)
        {
            Ready = isEnabled;
        }

        /// <summary>
        /// The check chain. If receipts are pending, fulfillment starts, and its completion
        /// callback re-enters this method. The loop repeats until the tracker returns null or an
        /// empty list, which are treated the same. Only then are unopened packs considered.
        /// </summary>
        protected void CheckForFulfillmentAndReadyStoreWhenDone()
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] CheckForFulfillmentAndReadyStoreWhenDone");

            IList<PurchaseReceipt> unfulfilledPurchaseReceipts = UnfulfilledPurchaseTracker.GetUnfulfilledPurchaseReceipts();
            if (unfulfilledPurchaseReceipts != null && unfulfilledPurchaseReceipts.Count > 0)
            {
                Logger.LogDebug("MTX", "[StoreViewMediator] unfulfilledPurchaseReceipts.Count == " + unfulfilledPurchaseReceipts.Count + " -> StartFulfillmentRequest");

                StartFulfillmentRequest();
                return;
            }

            HandleUnopenedPacksOrEnableStore();
        }

        /// <summary>
        /// If packs are waiting, the store is hidden and pack opening is dispatched, and Ready is
        /// not set. Otherwise interaction is enabled. A null list is treated like an empty one.
        /// </summary>
        protected void HandleUnopenedPacksOrEnableStore()
        {
            IList<UnopenedBoosterPack> unopenedBoosterPacks = UnopenedPacksService.GetPacksToOpen();
            if (unopenedBoosterPacks != null && unopenedBoosterPacks.Count > 0)
            {
                Logger.LogDebug("MTX", "[StoreViewMediator] unopenedBoosterPacks.Count == " + unopenedBoosterPacks.Count + " -> InitializePackOpeningSceneFromPlayerInventory");

                // The View getter calls GetView, so this check also covers a subclass that cannot
                // supply a view.
                if (View != null)
                {
                    View.SetVisible(false);
                }
                InitializePackOpeningSceneFromPlayerInventorySignal.Dispatch();
                return;
            }

            SetStoreInteractionEnabled(true);
        }

        /// <summary>
        /// Only restores visibility; the config argument is not used and Ready is left as it was.
        /// </summary>
        protected void HandlePackOpeningFinished(PackOpeningScreenConfig config)
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] HandlePackOpeningFinished");
            View.SetVisible(true);
        }

        /// <summary>
        /// While a request is in flight, the new receipt is not acted on here, because that
        /// request's completion callback reruns the check chain, which reads the tracker again.
        /// </summary>
        protected void OnUnfulfilledReceiptRegistered(PurchaseReceipt receipt)
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] OnUnfulfilledReceiptRegistered");
            if (RequestInFlight)
            {
                return;
            }

            CheckForFulfillmentAndReadyStoreWhenDone();
        }

        /// <summary>
        /// Both flags are set before the dispatch. If the callback ran synchronously and the flags
        /// were set afterwards, RequestInFlight would stay true and interaction would stay off
        /// after completion.
        /// </summary>
        protected void StartFulfillmentRequest()
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] StartFulfillmentRequest");

            RequestInFlight = true;
            SetStoreInteractionEnabled(false);

            HandleFulfillAllUnfulfilledPurchasesSignal.Dispatch(HandleFulfillmentRequestCompleted);
        }

        /// <summary>
        /// Clears the in-flight flag before re-checking, so a receipt registered meanwhile is
        /// picked up by the loop.
        /// </summary>
        protected void HandleFulfillmentRequestCompleted()
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] HandleFulfillmentRequestCompleted");
            RequestInFlight = false;
            CheckForFulfillmentAndReadyStoreWhenDone();
        }

        /// <summary>
        /// Ready is not consulted here; the click goes straight to a purchase request.
        /// </summary>
        protected void HandleBuyButtonClicked(string skuId)
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] HandleBuyButtonClicked skuId: " + skuId);
            StartPurchaseRequest(skuId);
        }

        /// <summary>
        /// Same flag ordering as StartFulfillmentRequest. HandlePurchaseRequestComplete is passed
        /// as the completion callback.
        /// </summary>
        protected void StartPurchaseRequest(string skuId)
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] StartPurchaseRequest skuId: " + skuId);

            RequestInFlight = true;
            SetStoreInteractionEnabled(false);

            HandlePurchaseOrPopGemStoreSignal.Dispatch(skuId, HandlePurchaseRequestComplete);
        }

        /// <summary>
        /// Overrides should still reset RequestInFlight and rerun the check chain, for example by
        /// calling the base method. Otherwise the store never becomes Ready again.
        /// </summary>
        protected virtual void HandlePurchaseRequestComplete()
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] HandlePurchaseRequestComplete");
            RequestInFlight = false;
            CheckForFulfillmentAndReadyStoreWhenDone();
        }

        protected abstract void FocusOnFirstSilverCurrencySku();

        /// <summary>
        /// Overload used by subclass placement code. A placement missing from OffersByPlacement
        /// leaves the list null and nothing is added. An offer whose GameObject lacks a
        /// StoreOfferView is skipped entirely, including AddOfferGameObjectToView. For the rest,
        /// the order is: wire the shared signal, attach the image, add the object to the view, then
        /// configure the banner.
        /// </summary>
        protected void AddOffersToView(string placement, StoreOffers storeOffers)
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] AddOffersToView");

            IList<StoreOffer> storeOffersParallelToPlacements;
            storeOffers.OffersByPlacement.TryGetValue(placement, out storeOffersParallelToPlacements);

            if (storeOffersParallelToPlacements == null)
            {
                return;
            }

            foreach(StoreOffer storeOffer in storeOffersParallelToPlacements)
            {
                GameObject offerView = GameObjectForPlacement(placement, storeOffer);
                StoreOfferView storeOfferView = offerView.GetComponent<StoreOfferView>();
                if (null == storeOfferView)
                {
                    continue;
                }

                storeOfferView.BuyButtonClickedForSkuSignal = BuyButtonClickedForSkuSignal;
                AddImageToOffer(storeOfferView, storeOffer);
                AddOfferGameObjectToView(placement, storeOffer, offerView);

                SetupAngledBanner(storeOfferView, storeOffer);
            }
        }

        /// <summary>
        /// Returns silently when the offer has no image name or the view has no image parent. A
        /// missing prefab logs a warning instead of failing. Passing false to SetParent keeps the
        /// prefab's local layout under the new parent.
        /// </summary>
        protected void AddImageToOffer(StoreOfferView storeOfferView, StoreOffer storeOffer)
        {
            if (storeOffer.ImageName == null || null == storeOfferView.ImageParent)
            {
                return;
            }

            string path = STORE_OFFER_IMAGES_BASE_PATH + storeOffer.ImageName;
            
            GameObject image = this.ResourceInstantiator.InstantiatePrefabWithoutContextAdd(path);
            if(null == image)
            {
                Logger.LogWarning(string.Empty, "No prefab for: " + path + " for store offer.");
                return;
            }
            
            image.transform.SetParent(storeOfferView.ImageParent, false);
        }

        /// <summary>
        /// The banner's active state always follows ShowAngledBanner. Text is set only when the
        /// banner is shown, either as a live countdown or as fixed text.
        /// </summary>
        protected void SetupAngledBanner(StoreOfferView storeOfferView, StoreOffer storeOffer)
        {
            if (storeOffer.ShowAngledBanner)
            {
                if (storeOffer.AngledBannerIsExpiration)
                {
                    SetupExpiringAngledBanner(storeOfferView, storeOffer);
                }
                else
                {
                    storeOfferView.AngledBannerText.text = storeOffer.AngledBannerText;
                }
            }

            storeOfferView.AngledBanner.SetActive(storeOffer.ShowAngledBanner);
        }

        /// <summary>
        /// Each call adds another countdown component, so this should run once per offer view.
        /// Without an Expiration, EndOfCountDown keeps whatever default the component has. When the
        /// countdown completes, the whole offer view is deactivated, not just the banner.
        /// </summary>
        protected void SetupExpiringAngledBanner(StoreOfferView storeOfferView, StoreOffer storeOffer)
        {
            FormattedCountDownTextUpdaterView expiringStoreOfferTextUpdaterView = storeOfferView.AngledBannerText.gameObject.AddComponent<FormattedCountDownTextUpdaterView>();
            expiringStoreOfferTextUpdaterView.FormatPatternKey = "STORE_OFFER_EXPIRATION";
            if (storeOffer.Expiration.HasValue)
            {
                expiringStoreOfferTextUpdaterView.EndOfCountDown = storeOffer.Expiration.Value;
            }
            expiringStoreOfferTextUpdaterView.SettableText = new TextMeshProUguiSettableText(storeOfferView.AngledBannerText);
            expiringStoreOfferTextUpdaterView.CountDownCompleteSignal.AddListener(delegate
            {
                storeOfferView.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// The passed data's Description is overwritten in place before SetData, so building twice
        /// from the same object formats it twice. SKU "abc" gets the automation id
        /// "StoreOfferPack_abc".
        /// </summary>
        protected GameObject BuildPackStoreOffer(SingleSkuStoreOfferData storeOffer)
        {
            GameObject storeOfferGameObject = this.ResourceInstantiator.InstantiatePrefabWithoutContextAdd("Prefabs/UI/Store/PackStoreOffer");
            SingleSkuStoreOfferView storeOfferView = storeOfferGameObject.GetComponent<SingleSkuStoreOfferView>();
            storeOffer.Description = GetFormattedStoreOfferDescription(storeOffer.Description);
            storeOfferView.SetData(storeOffer);
            storeOfferGameObject.GetComponent<AutomationFindable>().AutomationId = "StoreOfferPack_" + storeOffer.SkuId;

            return storeOfferGameObject;
        }

        /// <summary>
        /// Same steps as BuildPackStoreOffer. The automation id joins both SKUs; "a" and "b" give
        /// "StoreOfferPackCombo_a_b".
        /// </summary>
        protected GameObject BuildPackComboStoreOffer(PackStoreComboOfferData storeOffer)
        {
            GameObject storeOfferGameObject = this.ResourceInstantiator.InstantiatePrefabWithoutContextAdd("Prefabs/UI/Store/PackComboStoreOffer");
            PackStoreComboOfferView storeOfferView = storeOfferGameObject.GetComponent<PackStoreComboOfferView>();
            storeOffer.Description = GetFormattedStoreOfferDescription(storeOffer.Description);
            storeOfferView.SetData(storeOffer);
            storeOfferGameObject.GetComponent<AutomationFindable>().AutomationId = "StoreOfferPackCombo_" + storeOffer.SkuId + "_" + storeOffer.Sku2Id;

            return storeOfferGameObject;
        }

        /// <summary>
        /// Gem offers get number formatting only, without the card-set placeholder replacement used
        /// for packs. The description is still mutated in place.
        /// </summary>
        protected GameObject BuildGemsStoreOffer(SingleSkuStoreOfferData storeOffer)
        {
            GameObject storeOfferGameObject = this.ResourceInstantiator.InstantiatePrefabWithoutContextAdd("Prefabs/UI/Store/GemsStoreOffer");
            SingleSkuStoreOfferView storeOfferView = storeOfferGameObject.GetComponent<SingleSkuStoreOfferView>();
            storeOffer.Description = StringFormatter.FormatAsStoreNumber(storeOffer.Description);
            storeOfferView.SetData(storeOffer);
            storeOfferGameObject.GetComponent<AutomationFindable>().AutomationId = "StoreOfferGem_" + storeOffer.SkuId;

            return storeOfferGameObject;
        }

        /// <summary>
        /// Numbers are formatted first, then card-set counter placeholders are replaced in the
        /// formatted text.
        /// </summary>
        private string GetFormattedStoreOfferDescription(string description)
        {
            string formattedDescription = StringFormatter.FormatAsStoreNumber(description);
            return CardSetCollectedCounterPlaceholderReplacer.Replace(formattedDescription);
        }

        /// <summary>
        /// Only dispatches the request; results arrive through the offers signals subscribed in
        /// OnRegister.
        /// </summary>
        protected void GetStoreOffers()
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] GetStoreOffers");
            RequestStoreContentSignal.Dispatch();
        }

        /// <summary>
        /// Pops the screen before the subclass hook runs.
        /// </summary>
        protected void OnCloseButtonPressed()
        {
            this.ScreenLoader.PopScreen();
            FinishClosing();
        }

        /// <summary>
        /// Empty by default; subclasses add post-close work here.
        /// </summary>
        protected virtual void FinishClosing() { }

        /// <summary>
        /// The base version only logs. Subclasses override it to refresh anything that shows
        /// inventory.
        /// </summary>
        public virtual void HandlePlayerInventoryUpdated()
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] HandlePlayerInventoryUpdated");
        }
    }
}
