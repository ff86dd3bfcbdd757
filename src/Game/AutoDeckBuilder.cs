/*
 * Builds or tops up a hero's main deck from the local player's card inventory, steered by a deck
 * theme. BuildDeckForHero picks the theme and caches the inventory in a field, then DoMakeDeck
 * turns each eligible owned card into a Candidate. Unseen cards and already-seen cards go into
 * separate pools, and the unseen pool is used first. WeighAndPopulateDeck then repeatedly
 * re-weights every remaining candidate against the cards placed so far, using AffinityCalculator,
 * and adds copies of the heaviest one. Finally the main deck is randomly trimmed to the upper
 * limit.
 */
using BravoNor.Core.Data;
using UnityEngine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Core.Services;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Utilities;
using BravoNor.HeroSelect;
using BravoNor.Utilities;
using BravoNor.Engine;
using System;
using System.Collections.Generic;

namespace BravoNor.Game
{
    public class AutoDeckBuilder
    {
        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public AffinityCalculator AffinityCalculator { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public DeckThemeProvider DeckThemeProvider { private get; set; }

        public const string ALL_HEROES_HERO_ID = "All";
        public const string DEFAULT_DECK_THEME = "All_Dynamic_Theme";

        public bool VerboseLogging { get; set; }

        private PlayerInventory PlayerInventory;

        /// <summary>
        /// Returns the filled deck together with the hero id and the name of the theme that was
        /// actually used. An empty theme name becomes DEFAULT_DECK_THEME, and a name the hero has
        /// no theme for falls back to a randomly chosen theme. The inventory is fetched here
        /// because DoMakeDeck reads the PlayerInventory field, so DoMakeDeck depends on this method
        /// running first.
        /// </summary>
        public virtual AutoDeckBuilderResults BuildDeckForHero(string heroId, string themeName, DeckData currentDeck)
        {
            Logger.LogDebug("DECKBUILDER", "AutoDeckBuilder.BuildDeckForHero called with heroId: " + heroId + "  themeName: " + themeName + "  currentDeck.DeckName: " + (currentDeck != null? currentDeck.DeckName : "<NULL>"));
            if (string.IsNullOrEmpty(themeName))
            {
                themeName = DEFAULT_DECK_THEME;
            }
            List<DeckThemeInterface> heroThemes = GetThemesForHero(heroId);

            int themeIndex = heroThemes.FindIndex((deckTheme) =>
            {
                return deckTheme.Name == themeName;
            });

            if (themeIndex < 0)
            {
                // Picks any index from 0 to Count-1, so an unknown or default theme name gets a
                // random hero theme instead of failing.
                themeIndex = new System.Random().Next(heroThemes.Count);
            }

            DeckThemeInterface theme = heroThemes[themeIndex];

            Logger.LogDebug("DECKBUILDER", "AutoDeckBuilder.BuildDeckForHero using theme: " + theme.Name);

            // Must be set before DoMakeDeck, which iterates this cached inventory.
            this.PlayerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            AutoDeckBuilderResults results = new AutoDeckBuilderResults();
            results.DeckData = DoMakeDeck(theme, heroId, currentDeck);
            results.HeroId = heroId;
            results.Theme = theme.Name;
            return results;
        }

        private int ExistingCardCountForCost(List<int> cardIds, int targetCost)
        {
            List<int> cardsWithCostIds = cardIds.FindAll((id) =>
            {
                CardData card = this.CardDataProvider.GetCardData(id);
                return card.DisplaySunCost == targetCost;
            });
            return cardsWithCostIds.Count;
        }

        /// <summary>
        /// Counts how many more copies of a card may be added to the deck. The result is the
        /// smaller of the copies owned but not yet in the deck and the copies still allowed under
        /// the per-card limit of 4. For example, owning 6 with 1 already in the deck gives min(5,
        /// 3) = 3, and owning 3 with 1 in the deck gives min(2, 3) = 2. A card with IgnoreDeckLimit
        /// is capped only by ownership. A result of zero or less means the card cannot be added.
        /// </summary>
        private int GetRemainingAllowedCountOfCard(int cardGuid, int currentCountOfCard, DeckData deck)
        {
            CardData cardData = CardDataProvider.GetCardData(cardGuid);
            int numCardInstancesInDeck = NumCardInstancesInDeck(cardGuid, deck);
            var remainingCardCount = currentCountOfCard - numCardInstancesInDeck;
            var allowedDeckCount = cardData.IgnoreDeckLimit ? remainingCardCount : 4 - numCardInstancesInDeck;
            int result = Math.Min(remainingCardCount, allowedDeckCount);
            return result;
        }

        private bool IsCardInHeroFaction(CardData cardData, string heroId)
        {
            HeroConfig hero = HeroDataService.GetHero(heroId);
            FactionType heroFaction = hero.Faction;
            return cardData.Faction == heroFaction;
        }

        /// <summary>
        /// One card under consideration, with how many copies may still be added (Num) and the
        /// per-factor weights from the last weighting pass.
        /// </summary>
        public class Candidate
        {
            public int GUID;
            public int Num;

            public float CostWeight;
            public float RarityWeight;
            public float TypeWeight;
            public float TeamWeight;
            public float ThemeWeight;
            public float RandomWeight;

            public float Weight;

            public CardData Data;

            /// <summary>
            /// The overall weight is the product of all six factors, so a single zero factor
            /// removes the card from contention. For example, 2 × 0.5 × 1 × 1 × 1.5 × 1.2 gives
            /// 1.8.
            /// </summary>
            public void SetWeights(float cost, float rarity, float type, float team, float theme, float random)
            {
                CostWeight = cost;
                RarityWeight = rarity;
                TypeWeight = type;
                TeamWeight = team;
                ThemeWeight = theme;
                RandomWeight = random;
                Weight = CostWeight * RarityWeight * TypeWeight * TeamWeight * ThemeWeight * RandomWeight;
            }
        }

        /// <summary>
        /// The starting weight is a placeholder, because WeightCandidate overwrites it before any
        /// sort.
        /// </summary>
        private Candidate CreateCandidate(int cardGuid, int countOfCard, float weight, CardData cardData)
        {
            Candidate candidate = new Candidate()
            {
                GUID = cardGuid,
                Num = countOfCard,
                Weight = weight,
                Data = cardData
            };
            return candidate;
        }

        /// <summary>
        /// Mutates and returns existingData when one is given, so cards already in it are kept and
        /// new cards are added after them. Otherwise it starts from a fresh empty deck asset.
        /// </summary>
        private DeckData DoMakeDeck(DeckThemeInterface theme, string heroId, DeckData existingData)
        {
            Logger.LogDebug("DECKBUILDER", () => { return "AutoDeckBuilder.DoMakeDeck called with heroId: " + heroId + "  theme.Name: " + theme.Name + "  DeckName: " + (existingData != null ? existingData.DeckName : "<NULL>"); });
            DeckData deck = existingData != null? existingData : ScriptableObject.CreateInstance<DeckAsset>().ToDeckData();

            HeroConfig hero = HeroDataService.GetHero(heroId);
            LocalData localData = LocalDataProvider.GetLocalData();

            List<Candidate> allCards = new List<Candidate>();
            List<Candidate> newCards = new List<Candidate>();
            foreach (var card in PlayerInventory.Cards)
            {
                int cardGuid = card.Key;

                CardData cardData = CardDataProvider.GetCardData(cardGuid);
                // Cards the hero may not put in a main deck are skipped before any counting.
                if (!DeckEditorUtils.IsCardAllowedInMainDeck(hero, cardData))
                {
                    continue;
                }
                Logger.LogVerbose("DECKBUILDER", () => { return " - Considering card " + GetLocalizedCardName(cardGuid); });

                int currentCountOfCard = card.Value;
                // Counts copies already in the deck, so a partly built deck is not pushed past
                // ownership or the limit of 4.
                int remainingAllowedCountOfCard = GetRemainingAllowedCountOfCard(card.Key, currentCountOfCard, deck);
                if (remainingAllowedCountOfCard <= 0)
                {
                    Logger.LogVerbose("DECKBUILDER", () => { return "   - REJECTING: GetRemainingAllowedCountOfCard < 1"; });
                    continue;
                }

                // A card is "new" when its id is absent from LocalData.SeenCards, and such cards
                // are offered first.
                bool isNewCard = !localData.SeenCards.Contains(card.Key);

                Candidate candidate = CreateCandidate(card.Key, remainingAllowedCountOfCard, 1, cardData);
                if(isNewCard)
                {
                    Logger.LogVerbose("DECKBUILDER", () => { return "   - Adding Card to new card Pool"; });
                    newCards.Add(candidate);
                }
                else
                {
                    Logger.LogVerbose("DECKBUILDER", () => { return "   - Adding Card to all cards Pool"; });
                    allCards.Add(candidate);
                }
            }

            Logger.LogVerbose("DECKBUILDER", () => { return " - WeighAndPopulateDeck on new card pool to fill out MainDeckCard list..."; });
            // Both passes fill toward the same target of 40 cards, so the all-cards pool only
            // fills whatever room the new-card pool left.
            WeighAndPopulateDeck(newCards, deck.MainDeckCardIds, 40, theme);
            Logger.LogVerbose("DECKBUILDER", () => { return " - WeighAndPopulateDeck on all cards pool to fill out MainDeckCard list..."; });
            WeighAndPopulateDeck(allCards, deck.MainDeckCardIds, 40, theme);

            // Only takes effect when the deck already holds more than 60 cards, for example from
            // an existing deck passed in.
            RemoveCardsToFitMaxLimit(deck.MainDeckCardIds, 60);

            Logger.LogDebug("DECKBUILDER", () => { return GenerateDebugDeckListString("Main Deck", deck.MainDeckCardIds); });
            return deck;
        }

        private string GetLocalizedCardName(int cardId)
        {
            return LocalizationMapper.TranslateString(CardTextConstants.GetName(CardDataProvider.GetCardData(cardId).PrefabName));
        }

        /// <summary>
        /// Lists each distinct card as "Nx name" in HeroSelectScreenDeckSorter order, then appends
        /// an 11-bucket mana curve.
        /// </summary>
        private string GenerateDebugDeckListString(string deckListName, ICollection<int> cardIds)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            result.Append("Final " + deckListName + " contents (" + cardIds.Count + " total cards): ");
            // generate card name/counts
            Dictionary<int, int> contents = new Dictionary<int, int>();
            int[] curve = new int[11];
            foreach (int cardId in cardIds)
            {
                if (contents.ContainsKey(cardId))
                {
                    contents[cardId]++;
                }
                else
                {
                    contents[cardId] = 1;
                }
                CardData card = CardDataProvider.GetCardData(cardId);
                // Clamps the cost into 0–10, so a cost of 12 is counted in the last bucket and a
                // negative cost is counted in bucket 0.
                int displayedCost = Mathf.Clamp(card.DisplaySunCost, 0, 10); ;
                curve[displayedCost]++;
            }

            List<int> cardList = new List<int>(contents.Keys);
            HeroSelectScreenDeckSorter sorter = new HeroSelectScreenDeckSorter()
            {
                CardDataProvider = CardDataProvider,
                LocalData = LocalDataProvider.GetLocalData()
            };
            cardList.Sort(sorter);
            foreach (int name in cardList)
            {
                string localizedName = GetLocalizedCardName(name);
                result.Append(contents[name] + "x " + localizedName + ", ");
            }
            result.Append("\nCurve: [");
            for (int i = 0; i < curve.Length; ++i)
            {
                result.Append(curve[i]);
                if(i != curve.Length - 1)
                {
                    result.Append(", ");
                }
            }
            result.Append("]");
            return result.ToString();
        }

        /// <summary>
        /// The cost, type and team factors depend on cardIds, the cards placed so far, which is why
        /// this runs again on every pick. The random factor is drawn from 1 up to the theme's
        /// maximum, which gives equally scored cards a varying order.
        /// </summary>
        private void WeightCandidate(Candidate candidate, List<int> cardIds, DeckThemeInterface theme)
        {
            var costWeight = AffinityCalculator.GetMultipliableAffinityValue(AffinityCalculator.GetCostAffinity(candidate, cardIds, theme));
            var rarityWeight = AffinityCalculator.GetMultipliableAffinityValue(AffinityCalculator.GetRarityAffinity(candidate, theme));
            var typeWeight = AffinityCalculator.GetMultipliableAffinityValue(AffinityCalculator.GetTypeAffinity(candidate, cardIds, theme));
            var teamWeight = AffinityCalculator.GetMultipliableAffinityValue(AffinityCalculator.GetTeamAffinity(candidate, cardIds));
            var themeWeight = AffinityCalculator.GetMultipliableAffinityValue(AffinityCalculator.GetThemeAffinity(candidate, theme));
            var randomWeight = UnityEngine.Random.Range(1f, theme.GetRandomWeightMax());
            candidate.SetWeights(costWeight, rarityWeight, typeWeight, teamWeight, themeWeight, randomWeight);
            Logger.LogVerbose("DECKBUILDER SUPERVERBOSE", () => { return "    - Weighting " + GetLocalizedCardName(candidate.GUID) + ", total weight: " + candidate.Weight + "\n        Cost weight: " + candidate.CostWeight + "\n        Rarity weight:  " + candidate.RarityWeight + "\n        Type weight:  " + candidate.TypeWeight + "\n        Team weight:  " + candidate.TeamWeight + "\n        Theme weight:  " + candidate.ThemeWeight + "\n        Random weight:  " + candidate.RandomWeight; });
        }

        /// <summary>
        /// Adds as many copies as fit. For example, with 38 of 40 slots used and Num 3, only 2
        /// copies are added. Copies that do not fit are dropped, because the candidate has already
        /// been removed from the pool.
        /// </summary>
        private void FillWithCandidate(Candidate candidate, List<int> cardList, int maxSize)
        {
            int spaceLeft = maxSize - cardList.Count;
            int toFill = Math.Min(spaceLeft, candidate.Num);
            for (int i = 0; i < toFill; i++)
            {
                cardList.Add(candidate.GUID);
            }
            Logger.LogDebug("DECKBUILDER", () => { return "    - Adding " + toFill + "x " + GetLocalizedCardName(candidate.GUID) + ", total weight: " + candidate.Weight + ""; });
            Logger.LogVerbose("DECKBUILDER", () => { return "        Cost weight: " + candidate.CostWeight + "\n        Rarity weight:  " + candidate.RarityWeight + "\n        Type weight:  " + candidate.TypeWeight + "\n        Team weight:  " + candidate.TeamWeight + "\n        Theme weight:  " + candidate.ThemeWeight + "\n        Random weight:  " + candidate.RandomWeight; });
        }

        /// <summary>
        /// Filling stops once the list reaches maxSize or the pool is empty, whichever comes first.
        /// </summary>
        private bool CanFill(List<Candidate> cardPool, List<int> cardList, int maxSize)
        {
            return (cardList.Count < maxSize) && cardPool.Count > 0;
        }

        /// <summary>
        /// Greedy fill in which each round re-weights every candidate, sorts them by weight from
        /// highest to lowest, and takes the top one. Each card is therefore chosen at most once per
        /// call, with all its allowed copies. candidates is the caller's list itself, so the chosen
        /// entries are removed from the caller's pool.
        /// </summary>
        private void WeighAndPopulateDeck(List<Candidate> allCards, List<int> cardIds, int maxSize, DeckThemeInterface theme)
        {
            Logger.LogVerbose("DECKBUILDER", () => { return " - WeighAndPopulateDeck() called with " + allCards.Count + " candidates to fill out " + (maxSize - cardIds.Count) + " remaining slots out of " + maxSize + " max" ; });
            List<Candidate> candidates = allCards;
            while (CanFill(candidates, cardIds, maxSize))
            {
                foreach (Candidate candidate in candidates)
                {
                    WeightCandidate(candidate, cardIds, theme);
                }
                candidates.Sort((lhs, rhs) => {
                    return rhs.Weight.CompareTo(lhs.Weight);
                });
                Candidate selected = candidates[0];
                candidates.RemoveAt(0);
                FillWithCandidate(selected, cardIds, maxSize);
            }
        }

        private bool MatchesHeroColor(CardColor heroColors, CardColor cardColor)
        {
            if(cardColor == CardColor.Colorless)
            {
                return true;
            }
            return (heroColors & cardColor) != 0;
        }

        private int NumCardInstancesInDeck(int cardId, DeckData deck)
        {
            return deck.MainDeckCardIds.FindAll((id) =>
            {
                return id == cardId;
            }).Count;
        }

        public List<DeckThemeInterface> GetThemesForHero(string heroId)
        {
            return DeckThemeProvider.GetThemesForHero(heroId);
        }

        public bool IsValidTheme(string heroId, string themeName)
        {
            List<DeckThemeInterface> themes = GetThemesForHero(heroId);
            for(int i = 0; i < themes.Count; ++i)
            {
                if(themes[i].Name == themeName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes cards at random positions, not the lowest-weighted ones, until the count is at
        /// or below maxLimit.
        /// </summary>
        private void RemoveCardsToFitMaxLimit(List<int> cardIds, int maxLimit)
        {
            while(cardIds.Count > maxLimit)
            {
                int indexToRemove = new System.Random().Next(0, cardIds.Count);
                cardIds.RemoveAt(indexToRemove);
            }
        }
    }
}
