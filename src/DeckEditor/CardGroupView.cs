/*
 * Keeps the card views of one location keyed by view id: ViewIds holds the add order for indexes
 * and listings, while three dictionaries on the same ids hold each frame view, its underlay and
 * the configuration last applied. AddCard wires the frame and underlay taps to this group's
 * signals, tagged with the view id, and RemoveCard destroys the holder and drops the id from all
 * four collections.
 */
using System.Collections.Generic;
using BravoNor.UI;
using strange.extensions.signal.impl;
using UnityEngine;
using ButtonStyleType = BravoNor.UI.CollectionCardButtonUnderlayView.ButtonStyleType;

namespace BravoNor.DeckEditor
{
    /// <summary>
    /// The cards of one location of a card screen, in the order they were added. Each card view
    /// sits on its own holder, named after the location and the card, with its button underlay
    /// hidden beneath it.
    /// </summary>
    public class CardGroupView : MonoBehaviour
    {
        public CardLocation Location;

        /// <summary>
        /// Both signals carry the view id, not the card id.
        /// </summary>
        public readonly Signal<int> CardTappedSignal = new Signal<int>();
        public readonly Signal<int, ButtonStyleType> CardButtonTappedSignal = new Signal<int, ButtonStyleType>();

        private readonly List<int> ViewIds = new List<int>();
        private readonly Dictionary<int, CollectionCardFrameView> CardViews = new Dictionary<int, CollectionCardFrameView>();
        private readonly Dictionary<int, CollectionCardButtonUnderlayView> Underlays = new Dictionary<int, CollectionCardButtonUnderlayView>();
        private readonly Dictionary<int, CollectionCardFrameViewConfiguration> Configurations = new Dictionary<int, CollectionCardFrameViewConfiguration>();

        public void AddCard(int viewId, CollectionCardFrameViewConfiguration configuration)
        {
            var holder = new GameObject(Location + "_Card_" + configuration.CardId, typeof(RectTransform));
            holder.transform.SetParent(transform, false);
            CollectionCardFrameView cardView = holder.AddComponent<CollectionCardFrameView>();
            // The lambda captures this viewId, so each holder reports its own id.
            cardView.OnCardTapped.AddListener(() => CardTappedSignal.Dispatch(viewId));

            var underlayObject = new GameObject(holder.name + "_Buttons");
            underlayObject.transform.SetParent(holder.transform, false);
            CollectionCardButtonUnderlayView underlay = underlayObject.AddComponent<CollectionCardButtonUnderlayView>();
            underlay.ButtonTappedSignal.AddListener(style => CardButtonTappedSignal.Dispatch(viewId, style));
            underlay.SetVisible(false);

            // Registration comes before UpdateCard, which reads CardViews[viewId]; in the other
            // order that lookup would throw.
            ViewIds.Add(viewId);
            CardViews[viewId] = cardView;
            Underlays[viewId] = underlay;
            UpdateCard(viewId, configuration);
        }

        /// <summary>
        /// viewId must already have been added; the configuration is kept so GetViewConfiguration
        /// can copy it.
        /// </summary>
        public void UpdateCard(int viewId, CollectionCardFrameViewConfiguration configuration)
        {
            Configurations[viewId] = configuration;
            configuration.Apply(CardViews[viewId]);
        }

        public void RemoveCard(int viewId)
        {
            // The holder is destroyed while CardViews still holds the entry GetCardHolder reads;
            // Destroy takes effect at the end of the frame and also takes the underlay child with
            // it.
            Destroy(GetCardHolder(viewId));
            ViewIds.Remove(viewId);
            CardViews.Remove(viewId);
            Underlays.Remove(viewId);
            Configurations.Remove(viewId);
        }

        public bool HasViewId(int viewId)
        {
            return CardViews.ContainsKey(viewId);
        }

        /// <summary>
        /// A copy, so callers may remove cards while looping over it.
        /// </summary>
        public List<int> GetViewIds()
        {
            return new List<int>(ViewIds);
        }

        public GameObject GetCardHolder(int viewId)
        {
            return CardViews[viewId].gameObject;
        }

        public CollectionCardFrameView GetCardView(int viewId)
        {
            return CardViews[viewId];
        }

        public CollectionCardButtonUnderlayView GetButtonUnderlay(int viewId)
        {
            return Underlays[viewId];
        }

        /// <summary>
        /// -1 when the id is absent; removals shift later indexes down, e.g. ids 4, 7, 9 with 7
        /// removed put 9 at index 1.
        /// </summary>
        public int GetCardIndexByViewId(int viewId)
        {
            return ViewIds.IndexOf(viewId);
        }

        /// <summary>
        /// Draws the card's holder over its neighbours.
        /// </summary>
        public void PopCardToFront(int viewId)
        {
            GetCardHolder(viewId).transform.SetAsLastSibling();
        }

        /// <summary>
        /// A copy, so changing it leaves the shown card as it is.
        /// </summary>
        public CollectionCardFrameViewConfiguration GetViewConfiguration(int viewId)
        {
            return Configurations[viewId].Copy();
        }
    }
}
