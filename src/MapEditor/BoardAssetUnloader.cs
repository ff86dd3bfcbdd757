namespace BravoNor.MapEditor
{
    /// <summary>
    /// Lets go of the boards' art once nothing uses it any more.
    /// </summary>
    public class BoardAssetUnloader
    {
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        public void UnloadBoards()
        {
            ResourceLoader.UnloadUnusedAssets();
        }
    }
}
