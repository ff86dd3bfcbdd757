/*
 * Event data for download progress: the URI, the bytes received so far and the total expected
 * size, all fixed at construction.
 */
using System;

namespace BravoNor.Common
{
    public class AssetBundleDownloadProgressEventArgs : EventArgs
    {
        public AssetBundleDownloadProgressEventArgs(string uri, long bytesDownloaded, long totalSizeBytes)
        {
            Uri = uri;
            BytesDownloaded = bytesDownloaded;
            TotalSizeBytes = totalSizeBytes;
        }

        public string Uri { get; private set; }
        public long BytesDownloaded { get; private set; }
        public long TotalSizeBytes { get; private set; }
    }
}
