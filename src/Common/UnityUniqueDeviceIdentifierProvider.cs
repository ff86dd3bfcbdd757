using System;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// An id made on the first ask and kept in the player prefs, so it stays the same for this
    /// install.
    /// </summary>
    public class UnityUniqueDeviceIdentifierProvider : UniqueDeviceIdentifierProvider
    {
        public const string DEVICE_ID_KEY = "UniqueDeviceId";

        public string GetUniqueDeviceId()
        {
            if (!PlayerPrefs.HasKey(DEVICE_ID_KEY))
            {
                PlayerPrefs.SetString(DEVICE_ID_KEY, Guid.NewGuid().ToString("N"));
                PlayerPrefs.Save();
            }
            return PlayerPrefs.GetString(DEVICE_ID_KEY);
        }
    }
}
