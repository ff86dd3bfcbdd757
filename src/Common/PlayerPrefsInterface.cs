namespace BravoNor.Common
{
    public interface PlayerPrefsInterface
    {
        /// <summary>
        /// Returns an empty string when the key is absent.
        /// </summary>
        string GetString(string key);

        void SetString(string key, string value);

        /// <summary>
        /// Writes the changed values to storage.
        /// </summary>
        void Save();
    }
}
