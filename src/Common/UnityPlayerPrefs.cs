/*
 * Forwards each string read, write and save to Unity's static PlayerPrefs, so callers depend only
 * on PlayerPrefsInterface.
 */
using UnityEngine;

namespace BravoNor.Common
{
    public class UnityPlayerPrefs : PlayerPrefsInterface
    {
        public string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
