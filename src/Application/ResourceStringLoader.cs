using System;
using UnityEngine;

namespace BravoNor.Application
{
    /// <summary>
    /// Loads the text of a TextAsset from Resources.
    /// </summary>
    public class ResourceStringLoader : StringLoader
    {
        public void LoadAsync(string path, Action<bool, string> onLoaded)
        {
            var textAsset = Resources.Load<TextAsset>(path);
            if (textAsset == null)
            {
                onLoaded(false, null);
                return;
            }
            onLoaded(true, textAsset.text);
        }
    }
}
