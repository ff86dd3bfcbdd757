/*
 * Maps hand drag events onto a three-state machine that calls HandController methods. Initialize
 * must run before Event. It registers every transition and sets the start state. A drag start
 * selects a card and enters DraggingInHand, and moving over the hand re-pans the selection.
 * Reaching the playfield pulls the card out into DraggingOnBoard, where moves update its position,
 * and returning over the hand goes back to DraggingInHand. A release from either drag state stops
 * the drag and returns to WaitingForInput.
 */
using BravoNor.Utilities;

namespace BravoNor.Game {
    public class CardInHandStateMachine {
        public enum DragState {
            WaitingForInput,
            DraggingInHand,
            DraggingOnBoard,
        }

        public enum DragEvent {
            OnDragStarted,
            OnDragOverHand,
            OnDragOverPlayfield,
            OnDragReleased,
        }

        private readonly GenericStateMachine<DragState, DragEvent> CardInHandDragStateMachine;

        public CardInHandStateMachine()
                : this(new GenericStateMachine<DragState, DragEvent>()) {
        }

        /// <summary>
        /// Takes the machine as a parameter, so a caller can supply its own. The parameterless
        /// constructor builds a fresh one.
        /// </summary>
        public CardInHandStateMachine(GenericStateMachine<DragState, DragEvent> cardInHandDragStateMachine) {
            CardInHandDragStateMachine = cardInHandDragStateMachine;
        }

        public void Event(DragEvent dragEvent) {
            CardInHandDragStateMachine.Event(dragEvent);
        }

        public void Initialize(HandController handController) {
            CardInHandDragStateMachine.AddEventHandler(
                DragState.WaitingForInput,
                DragEvent.OnDragStarted,
                DragState.DraggingInHand,
                handController.SetSelectedCardFromDragPosition);

            // Registered without a target state, so repeated hover events refresh the selection
            // while staying in DraggingInHand.
            CardInHandDragStateMachine.AddEventHandler(
                DragState.DraggingInHand,
                DragEvent.OnDragOverHand,
                handController.UpdateSelectedCardFromDragPosition);

            CardInHandDragStateMachine.AddEventHandler(
                DragState.DraggingInHand,
                DragEvent.OnDragOverPlayfield,
                DragState.DraggingOnBoard,
                handController.DragCardOutOfHand);

            CardInHandDragStateMachine.AddEventHandler(
                DragState.DraggingInHand,
                DragEvent.OnDragReleased,
                DragState.WaitingForInput,
                handController.StopDraggingCard);

            // While on the board, each playfield event only moves the card, with no state change.
            CardInHandDragStateMachine.AddEventHandler(
                DragState.DraggingOnBoard,
                DragEvent.OnDragOverPlayfield,
                handController.UpdateDraggedCardPosition);

            CardInHandDragStateMachine.AddEventHandler(
                DragState.DraggingOnBoard,
                DragEvent.OnDragOverHand,
                DragState.DraggingInHand,
                handController.DragCardBackIntoHand);

            CardInHandDragStateMachine.AddEventHandler(
                DragState.DraggingOnBoard,
                DragEvent.OnDragReleased,
                DragState.WaitingForInput,
                handController.StopDraggingCard);

            // The start state is set after all handlers are registered, so the first OnDragStarted
            // is handled from WaitingForInput.
            CardInHandDragStateMachine.CurrentState = DragState.WaitingForInput;
        }
    }
}
