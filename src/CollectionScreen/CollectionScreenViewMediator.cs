/*
 * Rebuilds the whole collection panel from scratch on registration, on every search edit and on
 * every change to the local player's inventory. ShowCollection takes all purchasable cards, sorts
 * them, adds each search match as owned or unowned and records the shown ids in display order.
 * BuildStatistics then summarises the unfiltered list per set. CardViews and ShownCardIds are
 * shared with HandleCardTapped, which maps a tapped view back to its place in that order.
 */
using System.Collections.Generic;
using System.Text;
using BravoNor.CardInspection;
using BravoNor.Core.Utilities;
using BravoNor.DeckEditor;
using BravoNor.Inventory;
using BravoNor.LandingScreen;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;

namespace BravoNor.CollectionScreen
{
    /// <summary>
    /// Lists every collectable card that matches the search, owned cards with their counts and
    /// missing ones dimmed, with the progress of each card set. A tapped card opens the inspection
    /// overlay with crafting, and the list follows every inventory change.
    /// </summary>
    public class CollectionScreenViewMediator : Mediator
    {
        /// <summary>
        /// Keys for translated format strings. Set progress takes the set name, the owned count and
        /// the complete count; silver packs takes the pack count.
        /// </summary>
        public const string SET_PROGRESS_KEY = "COLLECTION_SET_PROGRESS";
        public const string SILVER_PACKS_KEY = "COLLECTION_SILVER_PACKS";

        [Inject] public CollectionScreenView View { private get; set; }
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public PlayerCardsInfoProvider PlayerCardsInfoProvider { private get; set; }
        [Inject] public SilverCardsInfoProvider SilverCardsInfoProvider { private get; set; }
        [Inject] public CardTextSearch CardTextSearch { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }
        [Inject] public ShowLandingScreenSignal ShowLandingScreenSignal { private get; set; }
        [Inject] public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        private readonly CardViewIds CardViews = new CardViewIds();
        /// <summary>
        /// Card ids in panel order, so the inspection overlay pages through exactly the cards
        /// shown.
        /// </summary>
        private readonly List<int> ShownCardIds = new List<int>();
        /// <summary>
        /// Kept between rebuilds, so an inventory change re-applies the current search.
        /// </summary>
        private string SearchTerm = string.Empty;

        public override void OnRegister()
        {
            View.SearchChangedSignal.AddListener(HandleSearchChanged);
            View.BackSignal.AddListener(ShowLandingScreenSignal.Dispatch);
            View.CardPanel.CardTappedSignal.AddListener(HandleCardTapped);
            PlayerInventoryModifiedSignal.AddListener(ShowCollection);
            // Draws the first state, since no signal has fired yet.
            ShowCollection();
        }

        public override void OnRemove()
        {
            PlayerInventoryModifiedSignal.RemoveListener(ShowCollection);
        }

        private void HandleSearchChanged(string searchTerm)
        {
            SearchTerm = searchTerm;
            ShowCollection();
        }

        private void ShowCollection()
        {
            // Panel, view-id map and id list are cleared together to keep the three in step for
            // tap lookups.
            View.CardPanel.RemoveAllCards();
            CardViews.Clear();
            ShownCardIds.Clear();

            var collectableCards = new List<CardData>();
            CardDataProvider.GetAllCards(collectableCards);
            // FindAll returns a new list, hence the reassignment.
            collectableCards = collectableCards.FindAll(PlayerCardsInfoProvider.IsPurchasable);
            // Sorting before filtering makes both panel order and ShownCardIds follow faction,
            // then sun cost, then id.
            collectableCards.Sort(CompareCards);

            Dictionary<int, int> ownedCards = PlayerInventoryHolder.GetLocalPlayerInventory().Cards;
            foreach (CardData card in collectableCards)
            {
                if (!CardTextSearch.Matches(card, SearchTerm))
                {
                    continue;
                }
                // With owned 0 the card goes to the Unowned location; with owned 2 it goes to
                // Owned and its configuration carries the count 2.
                int owned = PlayerInventoryUtility.GetCardInventoryCount(card.Id, ownedCards);
                CardLocation location = owned > 0 ? CardLocation.Owned : CardLocation.Unowned;
                View.CardPanel.AddCard(location, CardViews.Add(card.Id, location),
                    CardScreenCardConfiguration.Create(card, location, owned, LocalizationMapper));
                ShownCardIds.Add(card.Id);
            }

            // Statistics cover all collectable cards, not only the search matches, so the summary
            // stays fixed while typing.
            View.SetStatistics(BuildStatistics(collectableCards));
        }

        /// <summary>
        /// One line per card set, in name order: playable copies owned against a complete set,
        /// then the silver packs the player can buy.
        /// </summary>
        private string BuildStatistics(List<CardData> collectableCards)
        {
            // The SortedSet drops duplicate set names and orders them, giving one line per
            // distinct set.
            var sets = new SortedSet<string>();
            foreach (CardData card in collectableCards)
            {
                sets.Add(card.Set);
            }

            var statistics = new StringBuilder();
            foreach (string set in sets)
            {
                PlayerCardsSetInfo setInfo = PlayerCardsInfoProvider.GetInfoForSet(set);
                statistics.AppendLine(LocalizationMapper.TranslateString(SET_PROGRESS_KEY).Fmt(
                    LocalizationMapper.TranslateString(set), setInfo.PlayableCardsOwnedInSet, setInfo.TotalNumberOfCardsInCompleteSet));
            }
            // Appended without a newline, so the text ends on the silver line.
            statistics.Append(LocalizationMapper.TranslateString(SILVER_PACKS_KEY).Fmt(
                SilverCardsInfoProvider.GetNumberOfPacksWeCanBuyWithCurrentSilverCurrency()));
            return statistics.ToString();
        }

        private void HandleCardTapped(int cardViewId)
        {
            // The list is a copy of ShownCardIds, so a later rebuild leaves what the overlay pages
            // through unchanged. The index places the tapped card within that order.
            ShowCardInspectionOverlaySignal.Dispatch(new CardInspectionOverlayConfig
            {
                CardsToBeViewed = new List<int>(ShownCardIds),
                InitiallyViewedCardIndex = ShownCardIds.IndexOf(CardViews.GetCardId(cardViewId)),
                ShowCrafting = true,
                Wrapping = true
            });
        }

        /// <summary>
        /// Two cards of one faction costing 3 and 2 put the cost-2 card first; equal costs fall
        /// back to the lower id.
        /// </summary>
        private static int CompareCards(CardData a, CardData b)
        {
            if (a.Faction != b.Faction)
            {
                return a.Faction.CompareTo(b.Faction);
            }
            if (a.DisplaySunCost != b.DisplaySunCost)
            {
                return a.DisplaySunCost.CompareTo(b.DisplaySunCost);
            }
            return a.Id.CompareTo(b.Id);
        }
    }
}
