/*
 * Event arguments carrying one URI, fixed at construction and read-only afterwards.
 */
using System;

namespace BravoNor.Common.AssetBundles
{
    public class DownloadStartedEventArgs : EventArgs
    {
        public DownloadStartedEventArgs(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; private set; }
    }
}
