/*
 * Immutable event arguments carrying one URI string, set only by the constructor.
 */
using System;

namespace BravoNor.Common.AssetBundles
{
    public class CachingCompleteEventArgs : EventArgs
    {
        public CachingCompleteEventArgs(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; private set; }
    }
}
