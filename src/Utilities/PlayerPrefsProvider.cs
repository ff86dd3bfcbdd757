namespace BravoNor.Utilities
{
    public interface PlayerPrefsProvider
    {
        bool HasKey(string key);
        /// <summary>
        /// Each getter returns defaultValue when the key is absent.
        /// </summary>
        bool GetBool(string key, bool defaultValue);
        float GetFloat(string key, float defaultValue);

        /// <summary>
        /// Look up a value for a given key.
        /// </summary>
        int GetInt(string key, int defaultValue);
        string GetString(string key, string defaultValue);

        /// <summary>
        /// Set a boolean value for the specified key.
        /// </summary>
        void SetBool(string key, bool value);
        void SetFloat(string key, float value);

        /// <summary>
        /// Set a new value for a given key.
        /// </summary>
        void SetInt(string key, int value);
        /// <summary>
        /// Setters go through this provider so tests can replace PlayerPrefs storage.
        /// </summary>
        void SetString(string key, string value);

        /// <summary>
        /// This currently wraps PlayerPrefs.DeleteKey(string key) because the UnityPlayerPrefs
        /// conflicts with the HeroesUnity.UnityPlayerPrefs plugin.
        /// </summary>
        void DeleteKey(string key);

        /// <summary>
        /// This currently wraps PlayerPrefs.DeleteAll() because the UnityPlayerPrefs
        /// conflicts with the HeroesUnity.UnityPlayerPrefs plugin.
        /// </summary>
        void DeleteAll();
    }
}
