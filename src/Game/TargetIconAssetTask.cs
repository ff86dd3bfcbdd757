namespace BravoNor.Game
{
    /// <summary>
    /// Loads the icon that marks a card as a valid target and puts it on the shell.
    /// </summary>
    public class TargetIconAssetTask : InstantiateAndCacheAssetTask<TargetIconViewComponent>, CardShellPieceProvider
    {
        public const string TARGET_ICON_PATH = "Prefabs/CardShell/TargetIcon";

        public TargetIconAssetTask() : base(TARGET_ICON_PATH, null)
        {
        }

        public void AddAssetToCardShell(CardView cardShell)
        {
            if (Asset != null)
            {
                Asset.transform.SetParent(cardShell.GetGameObject().transform, false);
                Asset.SetState(TargetState.None);
            }
        }
    }
}
