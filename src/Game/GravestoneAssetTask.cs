using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Loads the gravestone a zombie card hides in before it is revealed, hidden on the shell.
    /// </summary>
    public class GravestoneAssetTask : InstantiateAndCacheAssetTask<Transform>, CardShellPieceProvider
    {
        public const string GRAVESTONE_PATH = "Prefabs/CardShell/Gravestone";

        public GravestoneAssetTask() : base(GRAVESTONE_PATH, null)
        {
        }

        public void AddAssetToCardShell(CardView cardShell)
        {
            if (Asset != null)
            {
                Asset.SetParent(cardShell.GetGameObject().transform, false);
                Asset.gameObject.SetActive(false);
            }
        }
    }
}
