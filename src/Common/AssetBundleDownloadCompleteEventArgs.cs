/*
 * Event data for a finished asset bundle download: the source URI, the size in bytes and the
 * loaded bundle, all set only by the constructor.
 */
using System;
using UnityEngine;

namespace BravoNor.Common
{
    public class AssetBundleDownloadCompleteEventArgs : EventArgs
    {
        public AssetBundleDownloadCompleteEventArgs(string uri, long downloadSizeBytes, AssetBundle bundle)
        {
            Uri = uri;
            DownloadSizeBytes = downloadSizeBytes;
            AssetBundle = bundle;
        }

        public string Uri { get; private set; }
        public AssetBundle AssetBundle { get; private set; }
        public long DownloadSizeBytes { get; private set; }
    }
}
