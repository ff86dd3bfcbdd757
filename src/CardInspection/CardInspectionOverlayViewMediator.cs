/*
 * Builds the inspection panel under the view's PanelParent and then drives it from the config.
 * ShowConfig picks the starting card. ShowCard fills the panel and, when crafting is on, starts a
 * craft transaction for that card. Page and Close commit the pending transaction first. Buy and
 * Sell go through the broker and then refresh the crafting labels. The mediator's state is the
 * panel, the config and the current index, which are set in OnRegister and ShowConfig.
 */
using BravoNor.Common;
using BravoNor.Crafting;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.CardInspection
{
    /// <summary>
    /// Shows the config's cards one at a time in an inspection panel. With crafting on, each card
    /// opens a craft transaction; it is committed when the player pages on or closes.
    /// </summary>
    public class CardInspectionOverlayViewMediator : Mediator
    {
        public const string PANEL_PREFAB_PATH = "Prefabs/UI/CardInspectionPanel";

        [Inject] public CardInspectionOverlayView View { private get; set; }
        [Inject] public ResourceInstantiator ResourceInstantiator { private get; set; }
        [Inject] public CraftBroker CraftBroker { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public DismissCardInspectionSignal DismissCardInspectionSignal { private get; set; }

        private CardInspectionPanelView Panel;
        private CardInspectionOverlayConfig Config;
        private int CurrentIndex;

        public override void OnRegister()
        {
            View.CloseSignal.AddListener(Close);
            View.NextSignal.AddListener(ShowNextCard);
            View.PreviousSignal.AddListener(ShowPreviousCard);
            View.BuySignal.AddListener(Buy);
            View.SellSignal.AddListener(Sell);
            View.ConfigSetSignal.AddListener(ShowConfig);
            DismissCardInspectionSignal.AddListener(Close);

            // The panel is created before any ShowConfig call, because ShowCard uses it.
            Panel = ResourceInstantiator.InstantiatePrefab<CardInspectionPanelView>(PANEL_PREFAB_PATH, View.PanelParent.gameObject);
            // The config may be set before this mediator registers, or after.
            if (View.Config != null)
            {
                ShowConfig(View.Config);
            }
        }

        public override void OnRemove()
        {
            DismissCardInspectionSignal.RemoveListener(Close);
        }

        private void ShowConfig(CardInspectionOverlayConfig config)
        {
            Config = config;
            // Clamps the starting index into the list, so with three cards 5 becomes 2 and -1
            // becomes 0. The list must hold at least one card, because ShowCard indexes it.
            CurrentIndex = Mathf.Clamp(config.InitiallyViewedCardIndex, 0, config.CardsToBeViewed.Count - 1);
            // With a single card, the paging buttons are hidden.
            View.SetPagingShown(config.CardsToBeViewed.Count > 1);
            ShowCard();
        }

        private void ShowCard()
        {
            int cardId = Config.CardsToBeViewed[CurrentIndex];
            Panel.SetInspectedCard(cardId);
            Panel.SetFocusedPanel(true);
            Panel.PlayFrameRevealAnimation();

            if (Config.ShowCrafting)
            {
                CraftBroker.StartCraftTransaction(cardId);
            }
            // The && keeps IsCraftable from being asked when crafting is off. When crafting is on,
            // it is asked only after this card's transaction has started.
            View.SetCraftingShown(Config.ShowCrafting && CraftBroker.IsCraftable());
            UpdateCrafting();
        }

        private void ShowNextCard()
        {
            Page(1);
        }

        private void ShowPreviousCard()
        {
            Page(-1);
        }

        /// <summary>
        /// Without wrapping, paging stops at either end of the list.
        /// </summary>
        private void Page(int step)
        {
            int count = Config.CardsToBeViewed.Count;
            int nextIndex = CurrentIndex + step;
            if (Config.Wrapping)
            {
                // Adding count before the modulo keeps the result non-negative. With three cards,
                // -1 from index 0 becomes 2, and a step forward from 2 becomes 0.
                nextIndex = (nextIndex + count) % count;
            }
            else if (nextIndex < 0 || nextIndex >= count)
            {
                return;
            }

            // The transaction of the card being left is committed before ShowCard starts a new one
            // for the next card.
            CommitCrafting();
            CurrentIndex = nextIndex;
            ShowCard();
        }

        private void Buy()
        {
            if (CraftBroker.CanBuy())
            {
                CraftBroker.TryBuy();
                Panel.PlayFrameBuyAnimation();
                // Refreshes the counts, the balance and the button states after the trade.
                UpdateCrafting();
            }
        }

        private void Sell()
        {
            if (CraftBroker.CanSell())
            {
                CraftBroker.TrySell();
                Panel.PlayFrameSellAnimation();
                UpdateCrafting();
            }
        }

        private void UpdateCrafting()
        {
            if (Config.ShowCrafting)
            {
                View.SetCraftingValues(CraftBroker.PostTransactionQuantityOwned(), CraftBroker.GetSparkBalance(),
                    CraftBroker.GetBuyPrice(), CraftBroker.GetSellPrice(), CraftBroker.CanBuy(), CraftBroker.CanSell());
            }
        }

        private void CommitCrafting()
        {
            // Config stays null until ShowConfig runs, so closing before any config has arrived
            // commits nothing.
            if (Config != null && Config.ShowCrafting && CraftBroker.NeedsCommit())
            {
                CraftBroker.CommitCurrentTransaction(null);
            }
        }

        private void Close()
        {
            // Commits the shown card's pending transaction before the screen goes away.
            CommitCrafting();
            // Pops the screen by the name the show command gave it.
            ScreenLoader.PopScreenByName(ShowCardInspectionOverlayCommand.SCREEN_NAME);
        }
    }
}
