/*
 * Wraps one entry of the deck selector, holding its deck data, widget view and parent transform.
 * The id and name fall back to an empty string when there is no deck. Most setters do nothing when
 * the widget or parent is missing. Ordering and destruction act on the parent transform rather
 * than on the widget.
 */
using UnityEngine;
using BravoNor.UI;


namespace BravoNor.DeckEditor.Selector
{
    public class DeckSelectionItem
    {
        public Engine.Data.PlayerDeck DeckData;
        public DeckWidgetView DeckWidgetView;
        public Transform ParentTransform;
        public string HeroId;

        public string DeckId
        {
            get { return DeckData == null ? "" : DeckData.Id; }
        }

        public string DeckName
        {
            get { return DeckData == null ? "" : DeckData.Name; }
        }

        public DeckSelectionItem()
        {
            this.DeckData = null;
            this.HeroId = "";
        }

        public DeckSelectorType Type
        {
            // Unlike the setters below, Type, IsInDeletionState and SetHeroIcon do not check
            // DeckWidgetView for null, so they need it assigned first.
            get { return this.DeckWidgetView.State; }
        }

        public bool IsInDeletionState
        {
            // The deletion state is read from whether the widget's delete button object is active.
            get { return DeckWidgetView.DeleteButton.gameObject.activeSelf; }
        }

        
        public void SetHeroIcon(Sprite heroSprite)
        {
            DeckWidgetView.SetHeroIcon(heroSprite);
        }

        public void SetDeckLabelText(string deckName)
        {
            if (DeckWidgetView == null)
            {
                return;
            }
            DeckWidgetView.SetDeckLabelText(deckName);
        }

        public void SetDeleteState(bool isInDeleteState)
        {
            if (DeckWidgetView == null)
            {
                return;
            }
            DeckWidgetView.SetDeleteState(isInDeleteState);
        }
        
        public void SetAsFirstSibling()
        {
            if (ParentTransform == null)
            {
                return;
            }
            ParentTransform.SetAsFirstSibling();
        }

        public void SetSiblingIndex(int index)
        {
            if (ParentTransform == null)
            {
                return;
            }
            ParentTransform.SetSiblingIndex(index);
        }

        public void DestroyItem()
        {
            if (ParentTransform == null) 
            {
                return;
            }
            // Destroys the parent transform's GameObject, which takes its children with it.
            Object.Destroy(ParentTransform.gameObject);
        }
    }
}
