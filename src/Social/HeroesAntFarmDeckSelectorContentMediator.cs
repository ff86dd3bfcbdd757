/*
 * Fills a deck picker for one faction. On registration it lists the player's decks for the view's
 * faction and skips ids with no deck and decks that fail validation. It builds a widget for each
 * remaining deck inside its own copy of the item container, placed under the scroll content.
 * FinishAdding then sorts the widgets, reorders them to match, shows them and highlights the first
 * one without committing. A tap on a widget, or on the close button, commits the highlight: it
 * saves the deck as recent and dispatches its id on the view's DeckSelectedSignal.
 * SelectedDeckWidgetView is the single highlight that SelectDeckItem swaps.
 */
using AntFarm;
using BravoNor.Core;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Utilities;
using BravoNor.DeckEditor.Selector;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Social
{
    public class HeroesAntFarmDeckSelectorContentMediator : Mediator
    {
        /// <summary>
        /// Object passed to InstantiatePrefab once per deck. FinishAdding deactivates it after all
        /// copies have been made.
        /// </summary>
        private UnityEngine.GameObject ItemContainer;
        /// <summary>
        /// Parent of every copy: the content object of the view's grid scroll rect.
        /// </summary>
        private UnityEngine.GameObject Container;

        private FactionType FactionType;
        
        // the currently selected deck
        private DeckSelectionItem SelectedDeckWidgetView;

        // holds deck widgets that are applicable
        public readonly List<DeckSelectionItem> DeckWidgetItems = new List<DeckSelectionItem>();

        [Inject]
        public DeckSelectorContentView View { private get; set; }

        [Inject]
        public IResourceLoader IResourceLoader { private get; set; }

        [Inject]
        public HeroesAntFarmDeckWidgetFactory HeroesAntFarmDeckWidgetFactory { get; set; }

        [Inject]
        public PlayerDeckProvider PlayerDeckProvider { private get; set; }

        [Inject]
        public DeckWidgetConfigurator DeckWidgetConfigurator { private get; set; }

        [Inject]
        public RecentDeckHelper RecentDeckHelper { private get; set; }

        [Inject]
        public DeckListConverter DeckListConverter { private get; set; }

        [Inject]
        public DeckEditorDeckValidator DeckEditorDeckValidator { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        /// <summary>
        /// These fields must be read before PopulateDeckWidgets runs, because it uses the faction
        /// and both containers.
        /// </summary>
        public override void OnRegister()
        {
            FactionType = View.FactionType;

            ItemContainer = View.DeckWidgetItemContainer;
            Container = View.GridScrollRect.content.gameObject;

            // wire up the cancel button
            View.CloseButton.TapSignal.AddListener(HandleCancelButtonTapped);
            PopulateDeckWidgets();
        }

        public override void OnRemove()
        {
            // unwire the cancel button
            View.CloseButton.TapSignal.RemoveListener(HandleCancelButtonTapped);
        }

        public void PopulateDeckWidgets()
        {
            List<string> deckIdsForFaction = PlayerDeckProvider.GetDeckIdsForFaction(FactionType);

            // populate the deck widget rows from the list of all decks available
            for (int i = 0; i < deckIdsForFaction.Count; i++)
            {
                string deckId = deckIdsForFaction[i];

                // An id with no matching deck is skipped instead of producing an empty widget.
                PlayerDeck deck = PlayerDeckProvider.FindDeckById(deckId);
                if (deck == null)
                {
                    continue;
                }

                DeckData data = DeckListConverter.ConvertToDeckData(deck);
                DeckEditorDeckValidator.DeckValidity validity = DeckEditorDeckValidator.GetValidityOfDeck(deck.HeroId, data, 40, PlayerInventoryHolder.GetLocalPlayerInventory());
                // Only decks that the validator reports as Valid get a widget. Any other result
                // drops the deck without notice.
                if (validity != DeckEditorDeckValidator.DeckValidity.Valid)
                {
                    continue;
                }

                CreateDeckWidgetForId(deckId, deck);
            }

            // Runs even when no deck qualified. It then sorts an empty list, selects nothing and
            // still deactivates the container.
            FinishAdding();
        }

        private void CreateDeckWidgetForId(string deckId, PlayerDeck deck)
        {
            DeckSelectionItem deckWidget = AddDeck();
            DeckWidgetConfigurator.Configure(deckWidget.DeckWidgetView, deckId);

            deckWidget.DeckWidgetView.SetEditButtonVisible(false);

            deckWidget.HeroId = deck.HeroId;
            deckWidget.DeckData = deck;

            // The lambda captures this deckWidget, so each widget's tap selects its own item.
            deckWidget.DeckWidgetView.SelectedDeckButton.TapSignal.AddListener(() => HandleDeckWidgetTapped(deckWidget));
        }

        private DeckSelectionItem AddDeck()
        {
            // insert at the 0th position so deck widgets are added from right to left
            DeckSelectionItem selectionItem = CreateDeckHolderObj();
            // FinishAdding later sets each item's sibling index from the sorted order, so this
            // position lasts only until then.
            selectionItem.SetAsFirstSibling();

            return selectionItem;
        }

        private DeckSelectionItem CreateDeckHolderObj()
        {
            GameObject itemContainer = IResourceLoader.InstantiatePrefab(ItemContainer);

            // Passing false keeps the copy's local layout values instead of preserving its world
            // position.
            itemContainer.transform.SetParent(Container.transform, false);

            return CreateSelectionItem(itemContainer);
        }

        private DeckSelectionItem CreateSelectionItem(GameObject itemContainer)
        {
            DeckWidgetView deckWidgetView = HeroesAntFarmDeckWidgetFactory.CreateDeckWidget(FactionType, itemContainer);
            DeckSelectionItem selectionItem = new DeckSelectionItem
            {
                DeckWidgetView = deckWidgetView,
                ParentTransform = itemContainer.transform
            };

            // Every created item is tracked here. FinishAdding sorts this list and uses it for
            // display order and the default highlight.
            DeckWidgetItems.Add(selectionItem);

            return selectionItem;
        }

        internal void FinishAdding()
        {
            DeckSelectorSorter deckSelectorSorter = new DeckSelectorSorter(RecentDeckHelper, FactionType);
            // The order comes from DeckSelectorSorter, built from RecentDeckHelper and this
            // faction.
            DeckWidgetItems.Sort(deckSelectorSorter.DeckSorter);

            int count = DeckWidgetItems.Count;
            for (int i = 0; i < count; i++)
            {
                // Each item's sibling index becomes its sorted position, which replaces the order
                // set in AddDeck.
                DeckWidgetItems[i].SetSiblingIndex(i);
                DeckWidgetItems[i].DeckWidgetView.SetVisible(true);
            }

            if (SelectedDeckWidgetView == null && DeckWidgetItems.Count >= 1)
            {
                // Passing false highlights the item without saving a recent deck or dispatching,
                // so nothing is committed until a tap or cancel.
                SelectDeckItem(DeckWidgetItems[0], false);
            }

            ItemContainer.gameObject.SetActive(false);
        }

        private void SelectDeckItem(DeckSelectionItem selectedItem, bool finalizeSelection)
        {
            if (SelectedDeckWidgetView != null)
            {
                SelectedDeckWidgetView.DeckWidgetView.SetSelected(false);
                // XOR clears the Selected flag that the |= below set when this item was
                // highlighted. If the same item is chosen again, the flag is cleared here and set
                // again below, so it stays selected.
                SelectedDeckWidgetView.DeckWidgetView.State ^= DeckSelectorType.Selected;
            }

            selectedItem.DeckWidgetView.SetSelected(true);
            SelectedDeckWidgetView = selectedItem;
            SelectedDeckWidgetView.DeckWidgetView.State |= DeckSelectorType.Selected;

            if (finalizeSelection)
            {
                // Saves the recent deck under faction and hero before dispatching the id to
                // listeners.
                RecentDeckHelper.SaveRecentDeck(FactionType, SelectedDeckWidgetView.HeroId, SelectedDeckWidgetView.DeckId);
                View.DeckSelectedSignal.Dispatch(SelectedDeckWidgetView.DeckId);
            }
        }

        /// <summary>
        /// Cancel commits the current highlight, which is the default first deck if nothing was
        /// tapped; with no decks nothing is selected and nothing is committed.
        /// </summary>
        private void HandleCancelButtonTapped()
        {
            if (SelectedDeckWidgetView != null)
            {
                SelectDeckItem(SelectedDeckWidgetView, true);
            }
        }

        private void HandleDeckWidgetTapped(DeckSelectionItem deck)
        {
            SelectDeckItem(deck, true);
        }
    }
}
