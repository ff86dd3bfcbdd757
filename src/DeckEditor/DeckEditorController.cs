/*
 * Drives the deck editor: SetDeckEditorView wires the view events and the inventory signal, then
 * BuildCards fills a fresh CardScreenCardCountHolder from the data provider and creates a view for
 * each card type in each shown location. Taps open button underlays whose buttons depend on the
 * card's location; Add and Remove call MoveCard, which shifts one copy in the counts, refreshes
 * both locations' views and updates the header count. CardViewIds maps view ids back to card id
 * and location, and the counts holder feeds saving, autobuilding and the back-button check.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using CardButtonStyleType = BravoNor.UI.CollectionCardButtonUnderlayView.ButtonStyleType;

namespace BravoNor.DeckEditor
{
    /// <summary>
    /// Runs a deck editor screen: shows the hero's superpowers, the deck and the collection, moves
    /// cards between deck and collection, and saves the deck through the config's data provider.
    /// A card joins the deck only while a copy is left in the collection, the deck is below its
    /// required size and, unless the card ignores the limit, the deck holds fewer than four copies.
    /// </summary>
    public class DeckEditorController : CardScreenController
    {
        /// <summary>
        /// Localization key for the confirmation text shown when leaving with too few cards.
        /// </summary>
        public const string INCOMPLETE_DECK_COUNT_KEY = "DECK_EDITOR_INCOMPLETE_DECK_COUNT";

        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { protected get; set; }
        [Inject] public DeckEditorDeckValidator DeckValidator { protected get; set; }
        [Inject] public AutoDeckBuilder AutoDeckBuilder { protected get; set; }
        [Inject] public HeroDataService HeroDataService { protected get; set; }
        [Inject] public CardDataProvider CardDataProvider { protected get; set; }
        [Inject] public ResourceLoader ResourceLoader { protected get; set; }
        [Inject] public GameObjectInstantiator GameObjectInstantiator { protected get; set; }
        [Inject] public ChannelLogger ChannelLogger { protected get; set; }
        [Inject] public ScreenLoader ScreenLoader { protected get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { protected get; set; }
        [Inject] public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { protected get; set; }
        [Inject] public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { protected get; set; }

        public CardScreenCardCountHolder CardCounts { get; private set; }
        public CardViewIds CardViews { get; private set; }
        public CardScreenConfig CardScreenConfig { get; private set; }
        public DeckEditorView DeckEditorView { get; private set; }
        protected DeckEditorInstantiatingView DeckEditorInstantiatingView { get; private set; }

        /// <summary>
        /// The locations BuildCards walks, in this order, so their groups are created in this order
        /// under the panel manager.
        /// </summary>
        private static readonly CardLocation[] ShownLocations = { CardLocation.Superpower, CardLocation.Deck, CardLocation.Owned, CardLocation.Unowned };

        /// <summary>
        /// Sets the fields every other method reads, so it must run first; CardCounts stays null
        /// until BuildCards runs at the end.
        /// </summary>
        public virtual void SetDeckEditorView(CardScreenView view, DeckEditorInstantiatingView owningView, CardScreenConfig config)
        {
            DeckEditorView = (DeckEditorView)view;
            DeckEditorInstantiatingView = owningView;
            CardScreenConfig = config;
            CardViews = new CardViewIds();

            owningView.ShowHudButtons(!config.HideHudButtons);
            owningView.ShowConfirmationScreen(false);
            owningView.OnBackButtonPressed.AddListener(OnBackButtonPressed);
            owningView.OnSaveAndLeaveButtonPressed.AddListener(SaveAndLeave);
            owningView.OnStayButtonPressed.AddListener(HandleStayButtonPressed);
            owningView.OnAutobuildButtonPressed.AddListener(HandleAutobuildButtonPressed);
            DeckEditorView.CardScreenPanelManager.CardTappedSignal.AddListener(HandleCardTapped);
            DeckEditorView.CardScreenPanelManager.CardButtonTappedSignal.AddListener(HandleCardButtonTapped);
            // This listener stays attached until OnRemove detaches it.
            PlayerInventoryModifiedSignal.AddListener(RebuildCardsAfterInventoryChange);

            DeckEditorView.DeckHeaderDeckInfoBarView.SetDeckName(config.DeckEditorDataProvider.GetDeckName());
            BuildCards();
        }

        /// <summary>
        /// Nothing more is loaded here; the signal comes a frame later, once the screen that made
        /// the view listens to it.
        /// </summary>
        public virtual void PerformAdditionalResourceLoadsAndSignalWhenDone(Signal onDeckEditorLoadedSignal)
        {
            // The coroutine runs on the owning view, so it stops if that object is disabled or
            // destroyed before the next frame.
            DeckEditorInstantiatingView.StartCoroutine(DispatchNextFrame(onDeckEditorLoadedSignal));
        }

        public void OnFullyLoadedAndVisible()
        {
            OnIntroRolloutEnded();
        }

        public void OnScreenFocus(bool gainedFocus)
        {
            // Losing focus closes any open underlay; regaining it changes nothing.
            if (!gainedFocus)
            {
                DeckEditorView.CardScreenPanelManager.CollapseAllButtonUnderlays();
            }
        }

        public void OnRemove()
        {
            PlayerInventoryModifiedSignal.RemoveListener(RebuildCardsAfterInventoryChange);
        }

        protected virtual void OnIntroRolloutEnded()
        {
        }

        protected virtual void HandleCardTapped(int cardViewId)
        {
            CardScreenPanelManager panelManager = DeckEditorView.CardScreenPanelManager;
            // A second tap on a card whose underlay is open closes it instead of rebuilding the
            // buttons.
            if (panelManager.GetButtonUnderlayVisibility(cardViewId))
            {
                panelManager.CollapseAllButtonUnderlays();
                return;
            }
            panelManager.ShowButtonUnderlay(cardViewId, GetButtonsForCard(CardViews.GetCardId(cardViewId), CardViews.GetLocation(cardViewId)));
        }

        protected virtual CardButtonStyleType[] GetButtonsForCard(int cardId, CardLocation cardLocation)
        {
            switch (cardLocation)
            {
                case CardLocation.Deck:
                    return new[] { CardButtonStyleType.Remove, CardButtonStyleType.Info };
                case CardLocation.Owned:
                    // An owned card shows CantAdd instead of Add when CanAddToDeck fails, for
                    // example with a full deck; Superpower and Unowned cards get only Info.
                    return new[] { CanAddToDeck(cardId) ? CardButtonStyleType.Add : CardButtonStyleType.CantAdd, CardButtonStyleType.Info };
                default:
                    return new[] { CardButtonStyleType.Info };
            }
        }

        protected virtual void HandleCardButtonTapped(int cardViewId, CardButtonStyleType buttonType)
        {
            int cardId = CardViews.GetCardId(cardViewId);
            CardLocation location = CardViews.GetLocation(cardViewId);
            // CanAddToDeck is checked again because the counts may have changed since the underlay
            // was built; a CantAdd button matches no branch and does nothing.
            if (buttonType == CardButtonStyleType.Add && location == CardLocation.Owned && CanAddToDeck(cardId))
            {
                MoveCard(cardId, CardLocation.Owned, CardLocation.Deck);
            }
            else if (buttonType == CardButtonStyleType.Remove && location == CardLocation.Deck)
            {
                MoveCard(cardId, CardLocation.Deck, CardLocation.Owned);
            }
            else if (buttonType == CardButtonStyleType.Info)
            {
                InspectCard(cardId, location);
            }
        }

        protected virtual void OnDeckContentsChanged()
        {
            DeckEditorView.DeckHeaderDeckInfoBarView.SetCardCount(CardCounts.GetCardCount(CardLocation.Deck), GetRequiredDeckSize());
        }

        /// <summary>
        /// The cards are filled again from the data provider; a saved deck keeps the cards it holds
        /// on screen.
        /// </summary>
        protected virtual void RebuildCardsAfterInventoryChange()
        {
            // The override is the deck as counted now, including unsaved moves; other provider
            // types rebuild from their own data.
            var playerDeckDataProvider = CardScreenConfig.DeckEditorDataProvider as PlayerDeckDeckEditorDataProvider;
            if (playerDeckDataProvider != null)
            {
                playerDeckDataProvider.SetDeckContentsOverride(CardCounts.ToDeckData().MainDeckCardIds);
            }
            // Views and view ids are cleared before BuildCards makes a new counts holder, so every
            // view is recreated with fresh ids.
            DeckEditorView.CardScreenPanelManager.RemoveAllCards();
            CardViews.Clear();
            BuildCards();
        }

        /// <summary>
        /// An incomplete deck asks first whether to save and leave or to stay.
        /// </summary>
        protected virtual void OnBackButtonPressed()
        {
            int deckCount = CardCounts.GetCardCount(CardLocation.Deck);
            // E.g. 25 cards against a required 30 shows the prompt with 25 and 30; at 30 or more
            // the deck saves directly.
            if (deckCount < GetRequiredDeckSize())
            {
                DeckEditorInstantiatingView.SetConfirmationScreenCardCountText(
                    LocalizationMapper.TranslateString(INCOMPLETE_DECK_COUNT_KEY), deckCount, GetRequiredDeckSize());
                DeckEditorInstantiatingView.ShowConfirmationScreen(true);
                return;
            }
            SaveAndLeave();
        }

        public bool CanAddToDeck(int cardId)
        {
            // The whole-deck size is checked before the per-card copies, so a full deck refuses
            // even cards that ignore the copy limit; IgnoreDeckLimit only skips the per-card cap.
            if (CardCounts.GetCardCount(cardId, CardLocation.Owned) <= 0 || CardCounts.GetCardCount(CardLocation.Deck) >= GetRequiredDeckSize())
            {
                return false;
            }
            return CardDataProvider.GetCardData(cardId).IgnoreDeckLimit
                   || CardCounts.GetCardCount(cardId, CardLocation.Deck) < InventoryBasedPlayerCardsInfoProvider.MAX_NUMBER_OF_GIVEN_CARD_IN_DECK;
        }

        protected void MoveCard(int cardId, CardLocation from, CardLocation to)
        {
            // RemoveCard clamps at zero, so moving from a location holding none still adds one to
            // the destination; callers check the counts first.
            CardCounts.RemoveCard(cardId, from);
            CardCounts.AddCard(cardId, to);
            // Underlays close before refreshing, since a refresh can remove the deck view whose
            // underlay was open.
            DeckEditorView.CardScreenPanelManager.CollapseAllButtonUnderlays();
            RefreshCardView(cardId, from);
            RefreshCardView(cardId, to);
            OnDeckContentsChanged();
        }

        private int GetRequiredDeckSize()
        {
            return CardScreenConfig.DeckEditorDataProvider.GetRequiredDeckSize();
        }

        private void SaveAndLeave()
        {
            // The deck is saved as one card id per copy and then the screen is popped; the size is
            // not checked here, so an incomplete deck is saved when the player chooses to save and
            // leave.
            CardScreenConfig.DeckEditorDataProvider.SaveOverDeck(CardCounts.ToDeckData().MainDeckCardIds);
            ScreenLoader.PopScreen();
        }

        private void HandleStayButtonPressed()
        {
            DeckEditorInstantiatingView.ShowConfirmationScreen(false);
        }

        /// <summary>
        /// The auto-builder tops the deck up from the collection; the cards it adds are moved.
        /// </summary>
        private void HandleAutobuildButtonPressed()
        {
            // The builder gets the current deck, and builtCounts is filled from each id it lists
            // through PlayerInventoryUtility; each id then moves while the deck holds fewer than
            // its built count, e.g. a built count of 3 for a card the deck holds 2 of moves one
            // copy.
            DeckData builtDeck = AutoDeckBuilder.BuildDeckForHero(CardScreenConfig.HeroId,
                DeckEditorInstantiatingView.DefaultAutoDeckbuilderTheme, CardCounts.ToDeckData()).DeckData;
            var builtCounts = new Dictionary<int, int>();
            foreach (int cardId in builtDeck.MainDeckCardIds)
            {
                PlayerInventoryUtility.AddCardToInventory(cardId, builtCounts);
            }
            foreach (var card in builtCounts)
            {
                // CanAddToDeck ends the loop when owned copies or deck room run out, so picked
                // cards the player cannot add are skipped.
                while (CardCounts.GetCardCount(card.Key, CardLocation.Deck) < card.Value && CanAddToDeck(card.Key))
                {
                    MoveCard(card.Key, CardLocation.Owned, CardLocation.Deck);
                }
            }
        }

        private void InspectCard(int cardId, CardLocation location)
        {
            // Only card types with a view in this location can be inspected, so zero-count deck
            // entries drop out; the overlay starts at the tapped card's position in that list.
            List<int> cardIds = CardCounts.GetCardTypes(location).FindAll(id => CardViews.FindViewIdForCardIdInLocation(id, location) != CardViewIds.NO_VIEW);
            ShowCardInspectionOverlaySignal.Dispatch(new CardInspectionOverlayConfig
            {
                CardsToBeViewed = cardIds,
                InitiallyViewedCardIndex = cardIds.IndexOf(cardId),
                ShowCrafting = location != CardLocation.Superpower,
                Wrapping = true
            });
        }

        private void BuildCards()
        {
            // A fresh holder on each build, so counts never accumulate across rebuilds.
            CardCounts = new CardScreenCardCountHolder();
            CardScreenConfig.DeckEditorDataProvider.AddCardsToHolder(CardCounts);
            foreach (CardLocation location in ShownLocations)
            {
                foreach (int cardId in CardCounts.GetCardTypes(location))
                {
                    RefreshCardView(cardId, location);
                }
            }
            OnDeckContentsChanged();
        }

        /// <summary>
        /// A deck card without copies loses its view; a collection card keeps it, shown disabled.
        /// </summary>
        private void RefreshCardView(int cardId, CardLocation location)
        {
            CardScreenPanelManager panelManager = DeckEditorView.CardScreenPanelManager;
            // The lookup uses both card id and location, so a card shown in the deck and in the
            // collection has two separate views.
            int viewId = CardViews.FindViewIdForCardIdInLocation(cardId, location);
            int count = CardCounts.GetCardCount(cardId, location);
            // E.g. removing the last deck copy of a card gives count 0, and its deck view and view
            // id are dropped; a later add creates a new view with a new id at the end of the
            // group.
            if (location == CardLocation.Deck && count == 0)
            {
                if (viewId != CardViewIds.NO_VIEW)
                {
                    panelManager.RemoveCard(viewId);
                    CardViews.Remove(viewId);
                }
                return;
            }

            var configuration = CardScreenCardConfiguration.Create(CardDataProvider.GetCardData(cardId), location, count, LocalizationMapper);
            if (viewId == CardViewIds.NO_VIEW)
            {
                // CardViews.Add runs inside the call, so the new id is registered before the group
                // builds the view.
                panelManager.AddCard(location, CardViews.Add(cardId, location), configuration);
            }
            else
            {
                panelManager.GetCardGroupView(viewId).UpdateCard(viewId, configuration);
            }
        }

        private static IEnumerator DispatchNextFrame(Signal signal)
        {
            // Yielding null waits one frame before dispatching.
            yield return null;
            signal.Dispatch();
        }
    }
}
