namespace BravoNor.Utilities
{
    /// <summary>
    /// A easy to find a single source to check for keys into player prefs
    /// Searching for usages on any of these parameters should find any code that reads/writes on player prefs
    /// </summary>
    public abstract class HeroesPlayerPrefsKeys
    {
        /// <summary>
        /// Changing any of these strings leaves the values already saved on devices stored under
        /// the old key.
        /// </summary>
        public const string HAS_SEEN_LOGIN_PROMPT = "SeenLoginPrompt";
        /// <summary>
        /// This is a prefix, and a group identifier is appended to it to form the full key.
        /// </summary>
        public const string ASSET_BUNDLE_GROUP_VERSION_PREFIX = "AssetBundleGroupVersion.";
        public const string USE_BATTERY_SAVER = "BatterySaverMode";
        public const string WITNESSED_END_OF_TUTORIAL = "PassedDownloadAllBundlesMark";
    }

}
