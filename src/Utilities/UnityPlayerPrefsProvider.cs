/*
 * Passes each PlayerPrefsProvider call straight to Unity's PlayerPrefs. Only the bool methods add
 * anything, mapping true and false onto the int store.
 */
using UnityEngine;

namespace BravoNor.Utilities
{
    /// <summary>
    /// The engine's PlayerPrefs; a bool is kept as the int 1 or 0.
    /// </summary>
    public class UnityPlayerPrefsProvider : PlayerPrefsProvider
    {
        public bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public bool GetBool(string key, bool defaultValue)
        {
            // Any nonzero int reads as true, so a key stored with SetInt(key, 5) gives true. A
            // missing key returns the default through its 1 or 0.
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        public float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        public void DeleteAll()
        {
            // Removes every key in PlayerPrefs, including keys this provider did not write.
            PlayerPrefs.DeleteAll();
        }
    }
}
