namespace BravoNor.Game
{
    /// <summary>
    /// Lets go of the art a card view loaded.
    /// </summary>
    public class CardAssetUnloader
    {
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        public void UnloadAssets(CardView cardView)
        {
            CardAvatarView avatar = cardView.GetAvatar();
            if (avatar != null && !string.IsNullOrEmpty(avatar.GetPrefabPath()))
            {
                ResourceLoader.UnloadAsset(avatar.GetPrefabPath());
            }
        }
    }
}
