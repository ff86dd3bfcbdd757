namespace BravoNor.Game
{
    /// <summary>
    /// The asset bundle version chosen for this app version, set once the version map is loaded.
    /// </summary>
    public static class CurrentAssetVersion
    {
        public static string Version { get; set; }
    }
}
