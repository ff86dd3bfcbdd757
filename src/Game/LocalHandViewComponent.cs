using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
    /// <summary>
    /// The local player's hand: its cards can be tapped (each card gets a button named after the
    /// card), one of them is selected, and the selected one is the card being dragged.
    /// </summary>
    public class LocalHandViewComponent : HandViewComponent
    {
        public bool AllowPanSelection = true;
        public Vector3 DragCollisionOffset;
        public Vector3 DragOffset = new Vector3(0, 0.5f, 0);
        public float SelectedLift = 0.5f;
        public CardToolTipViewComponent SelectedCardToolTip;

        public readonly Signal<int> CardTappedSignal = new Signal<int>();

        private int SelectedCardId = -1;

        public override void AddCard(CardView card)
        {
            Button button = card.GetGameObject().GetComponent<Button>();
            if (button == null)
                button = card.GetGameObject().AddComponent<Button>();
            int cardId = card.GetCardEntityId();
            button.onClick.AddListener(() => CardTappedSignal.Dispatch(cardId));
            base.AddCard(card);
        }

        public override void RemoveCard(CardView card)
        {
            if (card.GetCardEntityId() == SelectedCardId)
            {
                SelectedCardId = -1;
            }
            Button button = card.GetGameObject().GetComponent<Button>();
            if (button != null)
            {
                button.onClick.RemoveAllListeners();
            }
            base.RemoveCard(card);
        }

        public void SetSelectedCard(int cardId)
        {
            SelectedCardId = cardId;
        }

        public int GetDraggedCardId()
        {
            return SelectedCardId;
        }

        public CardView GetDraggedCard()
        {
            return Cards.Find(card => card.GetCardEntityId() == SelectedCardId);
        }

        public int GetCardIdClosestToDragPosition(Vector3 dragPosition)
        {
            int closest = -1;
            float closestDistance = float.MaxValue;
            foreach (CardView card in Cards)
            {
                float distance = (card.GetGameObject().transform.position - dragPosition).magnitude;
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closest = card.GetCardEntityId();
                }
            }
            return closest;
        }

        public void SetSelectionToolTipCard(int cardId)
        {
            if (SelectedCardToolTip != null)
            {
                SelectedCardToolTip.Show(cardId);
            }
        }

        /// <summary>
        /// The hand places its cards at once, so a card has no move of the hand's to stop; the
        /// card's own animators keep theirs.
        /// </summary>
        public void CancelRunningCardAnimationForCard(CardView card)
        {
        }

        /// <summary>
        /// The selected card sits a little above the row.
        /// </summary>
        public override void RepositionCards()
        {
            for (int i = 0; i < Cards.Count; i++)
            {
                Vector3 position = GetSlotPosition(i);
                if (Cards[i].GetCardEntityId() == SelectedCardId)
                {
                    position.y += SelectedLift;
                }
                Cards[i].GetGameObject().transform.localPosition = position;
            }
        }
    }
}
