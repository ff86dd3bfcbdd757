/*
 * Hand controller whose methods run on CardInHandStateMachine transitions. It turns drag steps
 * into selection, tooltip, card layout and sound updates on a LocalHandViewComponent. The injected
 * DragModel carries the dragged card id and pointer position between steps, and SetSelectedCard
 * writes the id back. SetView must be called before any handler, because each one uses View.
 */
using BravoNor.Utilities;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Game {
    public class CardInHandController : HandController {
        [Inject]
        public CardInHandSelectionChangedSignal SelectedCardChangedSignal { private get; set; }

        [Inject]
        public GameInputStateHolder GameInputStateHolder { private get; set; }

        [Inject]
        public DragModel DragModel { private get; set; }

        [Inject]
        public GenericSoundSignal SoundSignal { private get; set; }

        private LocalHandViewComponent View;

        public void SetView(LocalHandViewComponent view) {
            View = view;
        }

        public void SetSelectedCardFromDragPosition() {
            // At drag start the card id already in DragModel is selected.
            int selectedCard = DragModel.CardEntityId;
            SetSelectedCard(selectedCard);
            View.SetSelectionToolTipCard(selectedCard);
            View.RepositionCards();
        }

        public void UpdateSelectedCardFromDragPosition() {
            // Reselects only when the view allows panning and the card nearest the pointer differs
            // from the current one. The rollover sound then plays along with SetSelectedCard's
            // click.
            if (View.AllowPanSelection) {
                int previouslySelected = View.GetDraggedCardId();
                int closestToPointer = View.GetCardIdClosestToDragPosition(DragModel.DragPosition);

                if (closestToPointer != previouslySelected) {
                    SetSelectedCard(closestToPointer);
                    SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_Rollover"));
                    View.SetSelectionToolTipCard(closestToPointer);
                    View.RepositionCards();
                }
            }
        }

        public void UpdateDraggedCardPosition() {
            CardView draggedCard = View.GetDraggedCard();
            if (draggedCard != null) {
                // The pointer position is shifted by the collision offset and flattened to z 0
                // before DragOffset is added, so only DragOffset's z survives.
                Vector3 draggedPosition = DragModel.DragPosition - View.DragCollisionOffset;
                draggedPosition.z = 0;
                draggedPosition += View.DragOffset;

                draggedCard.GetGameObject().transform.position = draggedPosition;

                draggedCard.GetGameObject().transform.localScale = draggedCard.GetDesiredScale();
                View.SelectedCardToolTip.UpdatePositionFromCard(draggedPosition);
            }
        }

        public void DragCardOutOfHand() {
            CardView draggedCard = View.GetDraggedCard();
            // Lays out the remaining hand and cancels any running animation on the dragged card.
            // From here on, UpdateDraggedCardPosition moves that card.
            View.RepositionCards();
            View.CancelRunningCardAnimationForCard(draggedCard);

            SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_BeginDrag"));
        }

        public void StopDraggingCard() {
            View.RepositionCards();
            // The -1 clears the tooltip and view selection directly, so DragModel.CardEntityId and
            // the selection signal are not updated here.
            View.SetSelectionToolTipCard(-1);
            View.SetSelectedCard(-1);

            SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_TouchUp"));
            SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_EndDrag"));
        }

        public void DragCardBackIntoHand() {
            int selectedCard = DragModel.CardEntityId;
            SetSelectedCard(selectedCard);
            View.SetSelectionToolTipCard(selectedCard);
            View.RepositionCards();
        }

        /// <summary>
        /// Every selection change updates the model and the view, dispatches the signal with the
        /// current input state, and plays the click sound.
        /// </summary>
        private void SetSelectedCard(int cardId) {
            DragModel.CardEntityId = cardId;
            View.SetSelectedCard(cardId);
            SelectedCardChangedSignal.Dispatch(GameInputStateHolder.GameInputState);
            SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_Click"));
        }
    }
}
