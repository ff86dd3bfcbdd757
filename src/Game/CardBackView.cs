/*
 * The back face of a card, with its hand, board and flip states.
 */
namespace BravoNor.Game
{
    public interface CardBackView : ViewObject, MecanimControlledView
    {
        void HandlePlayedToBoard();
        void ShowInHand();
        void FlipOver();
    }
}
