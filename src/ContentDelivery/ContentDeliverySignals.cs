/*
 * Declares the StrangeIoC signal types for the content-delivery flow; each class only fixes a
 * signal's name and payload type, and the manifest error and bundle failure signals carry
 * AssetBundleDownloadErrorEventArgs, which the download tracker reads to report failures.
 */
using strange.extensions.signal.impl;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.ContentDelivery
{
    public class StartAssetBundleDownloadProcessSignal : Signal
    {
    }

    public class ManifestDownloadStartSignal : Signal
    {
    }

    public class ManifestDownloadCompleteSignal : Signal
    {
    }

    public class ManifestDownloadErrorSignal : Signal<AssetBundleDownloadErrorEventArgs>
    {
    }

    public class RetryManifestDownloadSignal : Signal
    {
    }

    public class AssetBundleDownloadBeginSignal : Signal<AssetBundleDownloadBeginArgs>
    {
    }

    public class AssetBundleDownloadCompleteSignal : Signal
    {
    }

    public class AssetBundleDownloadFailedSignal : Signal<AssetBundleDownloadErrorEventArgs>
    {
    }

    public class AssetBundleDownloadDebugInfoSignal : Signal<bool>
    {
    }
}
