namespace BravoNor.Game
{
    /// <summary>
    /// A loaded piece of a card that goes onto the card shell.
    /// </summary>
    public interface CardShellPieceProvider
    {
        void AddAssetToCardShell(CardView cardShell);
    }
}
