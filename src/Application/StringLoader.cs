using System;

namespace BravoNor.Application
{
    public interface StringLoader
    {
        /// <summary>
        /// Calls back with false and no text when nothing is found at the path.
        /// </summary>
        void LoadAsync(string path, Action<bool, string> onLoaded);
    }
}
