namespace BravoNor.Game
{
    /// <summary>
    /// What the local hand does at each step of dragging a card out of it.
    /// </summary>
    public interface HandController
    {
        void SetSelectedCardFromDragPosition();
        void UpdateSelectedCardFromDragPosition();
        void DragCardOutOfHand();
        void UpdateDraggedCardPosition();
        void StopDraggingCard();
        void DragCardBackIntoHand();
    }
}
