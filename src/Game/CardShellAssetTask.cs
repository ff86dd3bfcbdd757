using BravoNor.Game.GameGui;

namespace BravoNor.Game
{
    /// <summary>
    /// Loads the shell every card view is built on.
    /// </summary>
    public class CardShellAssetTask : InstantiateAndCacheAssetTask<CardViewComponent>, CardShellPieceProvider
    {
        public const string CARD_SHELL_PATH = "Prefabs/CardShell/CardShell";

        public CardShellAssetTask() : base(CARD_SHELL_PATH, null)
        {
        }

        public CardView GetView()
        {
            return Asset;
        }

        /// <summary>
        /// The shell stays hidden while the pieces are put on it; it is shown once complete.
        /// </summary>
        public void AddAssetToCardShell(CardView cardShell)
        {
            cardShell.GetGameObject().SetActive(false);
        }
    }
}
