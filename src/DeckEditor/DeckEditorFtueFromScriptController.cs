/*
 * Runs a scripted deck-editor tutorial on top of the regular deck editor controller. The script
 * comes from the FTUE data provider in the screen config. Its Steps list runs one step at a time,
 * starting when the intro rollout ends, and each finished step is removed from the front before
 * the next one starts. Cards that carry a bouncing arrow (keyed by card view id) are the only ones
 * whose add and remove buttons work; every other card gets the "can't" button styles, and only
 * Info taps get through. An arrow is dropped when its card view disappears or the card's count
 * reaches zero, and the remaining arrowed cards are popped to the front of their groups.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Core.Services;
using BravoNor.Core.DeckEditor;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.Tutorial;
using BravoNor.UI;
using BravoNor.Utilities;
using BravoNor.DeckEditor.Ftue;
using CardButtonStyleType = BravoNor.UI.CollectionCardButtonUnderlayView.ButtonStyleType;

namespace BravoNor.DeckEditor
{
    public class DeckEditorFtueFromScriptController : DeckEditorController
    {
        [Inject] public ShowTutorialSignal ShowTutorialSignal { get; set; }
        [Inject] public ProgressionUtility ProgressionUtility { get; set; }
        [Inject] public ShowGameSignal ShowGameSignal { get; set; }
        [Inject] public ShowPlantNarrativeMomentSignal ShowPlantNarrativeMomentSignal { get; set; }
        [Inject] public UserService UserService { get; set; }
        [Inject] public PlayerDeckProvider PlayerDeckProvider { get; set; }
        [Inject] public RecentDeckHelper RecentDeckHelper { get; set; }
        [Inject] public FunnelProgressTracker FunnelProgressTracker { get; set; }
        [Inject] public MinimizeAndroidAppSignal MinimizeAndroidAppSignal { get; set; }

        [Inject]
        public EnsureDeckExistsForHeroSignal EnsureDeckExistsSignal { private get; set; }

        public GameObject BouncingArrowPrefab;
        /// <summary>
        /// Maps a card view id to its arrow GameObject. Membership in this map is what unlocks the
        /// Add and Remove buttons in GetButtonsForCard and HandleCardButtonTapped. Entries are
        /// added by CreateBouncingArrow and removed only through ClearBouncingArrow.
        /// </summary>
        public readonly Dictionary<int, GameObject> BouncingArrowsForCardViewIds = new Dictionary<int, GameObject>();

        public override void SetDeckEditorView(CardScreenView view, DeckEditorInstantiatingView owningView, CardScreenConfig config)
        {
            // The filter button is hidden before base setup runs, so the tutorial screen is built
            // without it.
            view.HideCardFilterButton();
            base.SetDeckEditorView(view, owningView, config);
        }

        public void DoEverythingRelatedToDeckValidation()
        {
            EnsurePlantsHaveADeckAfterTheFtue();
            EnsureZombiesHaveADeckAfterTheFtue();
        }

        private void EnsurePlantsHaveADeckAfterTheFtue()
        {
            string heroId = GetScript().HeroId;
            // Validates the deck as currently edited (CardCounts) against a 40-card size and the
            // local inventory. If the deck is invalid, its main-deck ids are replaced with an
            // auto-built deck for the hero, using the view's default theme and an empty starting
            // DeckData.
            DeckData playerLastDeck = CardCounts.ToDeckData();

            DeckEditorDeckValidator.DeckValidity deckValidity =
                DeckValidator.GetValidityOfDeck(heroId, playerLastDeck, 40, PlayerInventoryHolder.GetLocalPlayerInventory());

            if (deckValidity != DeckEditorDeckValidator.DeckValidity.Valid)
            {
                ChannelLogger.LogWarning("DECK_EDITOR", "User's post-ftue deck is not valid, reason: " + deckValidity + ". Saving an auto-built deck as their default instead.");
	            AutoDeckBuilderResults results = this.AutoDeckBuilder.BuildDeckForHero(heroId, this.DeckEditorInstantiatingView.DefaultAutoDeckbuilderTheme, new DeckData());
	            playerLastDeck.MainDeckCardIds.Clear();
	            playerLastDeck.MainDeckCardIds.AddRange(results.DeckData.MainDeckCardIds);
	        }

            // A deck is created only when the hero has no saved deck. If a deck already exists,
            // nothing is saved, and the checked or auto-built list is discarded.
            List<string> playerDecks = PlayerDeckProvider.GetDeckIdsForHero(heroId);
            // Player doesnt have a deck, we set their last deck as their default
            if (playerDecks.Count == 0)
            {
	            PlayerDeck playerDeck = PlayerDeckProvider.CreateNewDeck(heroId);
	            playerDeck.Cards.Clear();
	            playerDeck.Cards.AddRange(playerLastDeck.MainDeckCardIds);
	            // The deck must be marked as modified before PersistChanges so that the new card
	            // list is included in what gets persisted.
	            PlayerDeckProvider.MarkDeckAsModified(playerDeck.Id);
	            PlayerDeckProvider.PersistChanges();

                FactionType faction = HeroDataService.GetHero(heroId).Faction;
                RecentDeckHelper.SaveRecentDeck(faction, heroId, playerDeck.Id);
	        }
        }

        private void EnsureZombiesHaveADeckAfterTheFtue()
        {
            EnsureDeckExistsSignal.Dispatch("CptBrainz");
        }

        public DeckEditorFtueScript GetScript()
        {
            // The cast requires the config's data provider to be a FtueDeckEditorDataProvider; any
            // other provider type throws InvalidCastException here.
            return ((FtueDeckEditorDataProvider) CardScreenConfig.DeckEditorDataProvider).Script;
        }

        public override void PerformAdditionalResourceLoadsAndSignalWhenDone(Signal onDeckEditorLoadedSignal)
        {
            base.PerformAdditionalResourceLoadsAndSignalWhenDone(onDeckEditorLoadedSignal);
            // The prefab is loaded after the base loads and must be in place before
            // CreateBouncingArrow instantiates it.
            BouncingArrowPrefab = ResourceLoader.LoadResource<GameObject>("Prefabs/FTUE/DeckEditorFtueBouncingArrow");
        }

        private void StartNextStep()
        {
            // Steps[0] is always the current step. Because OnIntroRolloutEnded calls this without
            // a check, the script must hold at least one step.
            GetScript().Steps[0].StartStep(this, OnStepComplete);
        }

        private void OnStepComplete()
        {
            // Removing the finished step makes the next one index 0. This mutates the script's
            // list, so the steps are consumed as they run. Once the last step is removed, nothing
            // else starts.
            GetScript().Steps.RemoveAt(0);
            if (GetScript().Steps.Count > 0)
            {
                StartNextStep();
            }
        }

        protected override void OnIntroRolloutEnded()
        {
            base.OnIntroRolloutEnded();
            StartNextStep();
        }

        protected override void HandleCardTapped(int cardViewId)
        {
            // The underlay visibility is read before the base toggles it. Arrow ordering is
            // re-applied only when a card goes from unselected to selected.
            bool wasSelected = DeckEditorView.CardScreenPanelManager.GetButtonUnderlayVisibility(cardViewId);
            base.HandleCardTapped(cardViewId);
            if (!wasSelected)
            {
                SetSortingOrderOnCardViewsForBouncingArrows();
            }
        }

        protected override CardButtonStyleType[] GetButtonsForCard(int cardId, CardLocation cardLocation)
        {
            // Cards without an arrow keep their button layout, but Add becomes CantAdd and Remove
            // becomes CantRemove. For example, [Info, Add] becomes [Info, CantAdd]. Cards with an
            // arrow get the base buttons unchanged.
            CardButtonStyleType[] buttons = base.GetButtonsForCard(cardId, cardLocation);
            int cardViewId = CardViews.FindViewIdForCardIdInLocation(cardId, cardLocation);
            if (!BouncingArrowsForCardViewIds.ContainsKey(cardViewId))
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    if (buttons[i] == CardButtonStyleType.Add)
                    {
                        buttons[i] = CardButtonStyleType.CantAdd;
                    }
                    else if (buttons[i] == CardButtonStyleType.Remove)
                    {
                        buttons[i] = CardButtonStyleType.CantRemove;
                    }
                }
            }
            return buttons;
        }

        protected override void HandleCardButtonTapped(int cardViewId, CardButtonStyleType buttonType)
        {
            // Arrowed cards pass any button tap to the base handler. For all other cards only Info
            // reaches it, so taps on the "can't" buttons are swallowed.
            if (BouncingArrowsForCardViewIds.ContainsKey(cardViewId))
            {
                base.HandleCardButtonTapped(cardViewId, buttonType);
            }
            else if (buttonType == CardButtonStyleType.Info)
            {
                base.HandleCardButtonTapped(cardViewId, buttonType);
            }
        }

        protected override void OnDeckContentsChanged()
        {
            base.OnDeckContentsChanged();
            // Arrows are updated before the current step is notified, so the step sees the arrow
            // set that already reflects the change. The count check matters because Steps is empty
            // after the last step completes.
            UpdateBouncingArrowStatus();
            if (GetScript().Steps.Count > 0)
            {
                GetScript().Steps[0].OnDeckContentsChanged();
            }
        }

        protected override void RebuildCardsAfterInventoryChange()
        {
            // do nothing, to avoid losing bouncing arrow GameObjects
        }

        public void CreateBouncingArrow(int cardId, CardLocation location)
        {
            // Uses the first group view for the location. The arrow is parented under the card's
            // holder and made its first sibling, so Unity UI draws it before the holder's other
            // children. Dictionary.Add throws if the view id already has an arrow.
            CardGroupView cardGroupView = DeckEditorView.CardScreenPanelManager.GetCardGroupViews(location)[0];
            int cardViewId = CardViews.FindViewIdForCardIdInLocation(cardId, location);
            GameObject cardHolder = cardGroupView.GetCardHolder(cardViewId);
            GameObject bouncingArrow = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(BouncingArrowPrefab, cardHolder);
            bouncingArrow.transform.SetAsFirstSibling();
            BouncingArrowsForCardViewIds.Add(cardViewId, bouncingArrow);
            SetSortingOrderOnCardViewsForBouncingArrows();
        }

        private void UpdateBouncingArrowStatus()
        {
            // Ids are collected first and removed afterwards, because removing from a Dictionary
            // while enumerating it throws. An arrow goes when its view id no longer exists or the
            // card's count in its current location is 0. Underlays are collapsed and ordering is
            // re-applied only if something was removed.
            var bouncingArrowsToRemove = new List<int>();
            foreach (var bouncingArrow in BouncingArrowsForCardViewIds)
            {
                int cardViewId = bouncingArrow.Key;
                if (!CardViews.HasViewId(cardViewId))
                {
                    bouncingArrowsToRemove.Add(cardViewId);
                    continue;
                }

                int cardId = CardViews.GetCardId(cardViewId);
                CardLocation location = DeckEditorView.CardScreenPanelManager.GetCardLocation(cardViewId);
                int cardCount = CardCounts.GetCardCount(cardId, location);
                if (cardCount == 0)
                {
                    bouncingArrowsToRemove.Add(cardViewId);
                }
            }

            for (int i = 0; i < bouncingArrowsToRemove.Count; i++)
            {
                int cardViewId = bouncingArrowsToRemove[i];
                ClearBouncingArrow(cardViewId);
            }

            if (bouncingArrowsToRemove.Count > 0)
            {
                DeckEditorView.CardScreenPanelManager.CollapseAllButtonUnderlays();
                SetSortingOrderOnCardViewsForBouncingArrows();
            }
        }

        public void ClearAllBouncingArrows()
        {
            // The keys are copied because ClearBouncingArrow removes entries from the dictionary
            // being walked.
            var bouncingArrows = new List<int>(BouncingArrowsForCardViewIds.Keys);
            for (int i = 0; i < bouncingArrows.Count; i++)
            {
                int cardViewId = bouncingArrows[i];
                ClearBouncingArrow(cardViewId);
            }
        }

        private void ClearBouncingArrow(int cardViewId)
        {
            // Unity defers Object.Destroy until the end of the frame, but the map entry is dropped
            // at once, so the card is treated as un-arrowed immediately.
            Object.Destroy(BouncingArrowsForCardViewIds[cardViewId]);
            BouncingArrowsForCardViewIds.Remove(cardViewId);
        }

        private void SetSortingOrderOnCardViewsForBouncingArrows()
        {
            var cardViewIds = new List<int>();
            foreach (int cardViewId in BouncingArrowsForCardViewIds.Keys)
            {
                cardViewIds.Add(cardViewId);
            }

            // Sorting by group and then by index within the group gives a stable order. The walk
            // runs from last to first, so the first card in sorted order is popped last.
            cardViewIds.Sort(CompareCardViewsByGroupAndIndex);

            for (int i = cardViewIds.Count - 1; i >= 0; i--)
            {
                int cardViewId = cardViewIds[i];
                CardGroupView cardGroupView = DeckEditorView.CardScreenPanelManager.GetCardGroupView(cardViewId);
                cardGroupView.PopCardToFront(cardViewIds[i]);
            }
        }

        protected override void OnBackButtonPressed()
        {
            // Back is overridden without calling the base handler, so the press only minimizes the
            // app and never leaves the tutorial.
            MinimizeAndroidAppSignal.Dispatch();
        }

        private int CompareCardViewsByGroupAndIndex(int a, int b)
        {
            CardGroupView cardGroupViewA = DeckEditorView.CardScreenPanelManager.GetCardGroupView(a);
            CardGroupView cardGroupViewB = DeckEditorView.CardScreenPanelManager.GetCardGroupView(b);
            if (cardGroupViewA != cardGroupViewB)
            {
                // Views in different groups are ordered by hash code. This keeps groups together
                // in a consistent but arbitrary order; views in the same group are ordered by card
                // index.
                return cardGroupViewA.GetHashCode().CompareTo(cardGroupViewB.GetHashCode());
            }
            int cardIndexByViewIdA = cardGroupViewA.GetCardIndexByViewId(a);
            int cardIndexByViewIdB = cardGroupViewB.GetCardIndexByViewId(b);
            return cardIndexByViewIdA.CompareTo(cardIndexByViewIdB);
        }
    }
}
