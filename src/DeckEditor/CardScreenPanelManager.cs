/*
 * Holds one CardGroupView per location, made on first use and parented under this object, and
 * re-dispatches each group's tap signals through its own so listeners subscribe once. Lookups by
 * view id scan the groups for the one holding the id; underlay visibility and the focused card are
 * managed across all groups.
 */
using System.Collections.Generic;
using BravoNor.UI;
using strange.extensions.signal.impl;
using UnityEngine;
using ButtonStyleType = BravoNor.UI.CollectionCardButtonUnderlayView.ButtonStyleType;

namespace BravoNor.DeckEditor
{
    /// <summary>
    /// The card groups of a card screen, one per location, made when a location is first used.
    /// At most one card's button underlay is open at a time.
    /// </summary>
    public class CardScreenPanelManager : MonoBehaviour
    {
        public readonly Signal<int> CardTappedSignal = new Signal<int>();
        public readonly Signal<int, ButtonStyleType> CardButtonTappedSignal = new Signal<int, ButtonStyleType>();

        private readonly List<CardGroupView> Groups = new List<CardGroupView>();

        /// <summary>
        /// Starts at NO_VIEW; only FocusOnCard changes it.
        /// </summary>
        public int FocusedCardViewId { get; private set; } = CardViewIds.NO_VIEW;

        public List<CardGroupView> GetCardGroupViews(CardLocation location)
        {
            // FindAll returns a new list, so a created group is added both to Groups and to this
            // result, which lets the first call return it.
            List<CardGroupView> groups = Groups.FindAll(group => group.Location == location);
            if (groups.Count == 0)
            {
                var groupObject = new GameObject(location + "Group", typeof(RectTransform));
                groupObject.transform.SetParent(transform, false);
                CardGroupView group = groupObject.AddComponent<CardGroupView>();
                group.Location = location;
                // Method groups forward the view id and button style unchanged.
                group.CardTappedSignal.AddListener(CardTappedSignal.Dispatch);
                group.CardButtonTappedSignal.AddListener(CardButtonTappedSignal.Dispatch);
                Groups.Add(group);
                groups.Add(group);
            }
            return groups;
        }

        public void AddCard(CardLocation location, int viewId, CollectionCardFrameViewConfiguration configuration)
        {
            // Cards always go to the first group for the location.
            GetCardGroupViews(location)[0].AddCard(viewId, configuration);
        }

        public void RemoveCard(int viewId)
        {
            // The id must be shown by some group; GetCardGroupView yields null otherwise.
            GetCardGroupView(viewId).RemoveCard(viewId);
        }

        public void RemoveAllCards()
        {
            foreach (CardGroupView group in Groups)
            {
                // GetViewIds returns a copy, so removing inside this loop leaves the enumerated
                // list untouched.
                foreach (int viewId in group.GetViewIds())
                {
                    group.RemoveCard(viewId);
                }
            }
        }

        /// <summary>
        /// Null when no group shows the view.
        /// </summary>
        public CardGroupView GetCardGroupView(int viewId)
        {
            return Groups.Find(group => group.HasViewId(viewId));
        }

        public CardLocation GetCardLocation(int viewId)
        {
            CardGroupView group = GetCardGroupView(viewId);
            // Invalid marks an id no group holds, such as one already removed.
            return group != null ? group.Location : CardLocation.Invalid;
        }

        public bool GetButtonUnderlayVisibility(int viewId)
        {
            CardGroupView group = GetCardGroupView(viewId);
            return group != null && group.GetButtonUnderlay(viewId).IsVisible;
        }

        public void ShowButtonUnderlay(int viewId, ButtonStyleType[] buttons)
        {
            // Closing every underlay first keeps at most one open.
            CollapseAllButtonUnderlays();
            CollectionCardButtonUnderlayView underlay = GetCardGroupView(viewId).GetButtonUnderlay(viewId);
            underlay.SetButtons(buttons);
            underlay.SetVisible(true);
        }

        public void CollapseAllButtonUnderlays()
        {
            foreach (CardGroupView group in Groups)
            {
                foreach (int viewId in group.GetViewIds())
                {
                    group.GetButtonUnderlay(viewId).SetVisible(false);
                }
            }
        }

        /// <summary>
        /// Remembers the focused card and draws it over its neighbours.
        /// </summary>
        public void FocusOnCard(int viewId, bool animate)
        {
            // The id is stored before the lookup, and the card must be shown by a group.
            FocusedCardViewId = viewId;
            GetCardGroupView(viewId).PopCardToFront(viewId);
        }
    }
}
