using System;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// A string fetched asynchronously; the callback's bool says whether one was got.
    /// </summary>
    public interface AsyncStringGetter
    {
        void GetString(Action<bool, string> onCompletion);
    }
}
