using UnityEngine;

/// <summary>
/// Developer switches for asset bundles, read from PlayerPrefs ("AssetBundlePrefs." and the
/// switch's name, 1 for on). In the editor, bundles are simulated unless switched off: assets load
/// from the project's own folders.
/// </summary>
public static class AssetBundlePrefs
{
#if UNITY_EDITOR
    private const bool SIMULATE_BY_DEFAULT = true;
#else
    private const bool SIMULATE_BY_DEFAULT = false;
#endif

    public static bool SimulateBundles
    {
        get { return Get("SimulateBundles", SIMULATE_BY_DEFAULT); }
    }

    public static bool DisableAssetBundleDownload
    {
        get { return Get("DisableAssetBundleDownload", false); }
    }

    public static bool UseCustomAssetBundleDownloadServer
    {
        get { return Get("UseCustomAssetBundleDownloadServer", false); }
    }

    public static bool DownloadAllBundlesOnLaunch
    {
        get { return Get("DownloadAllBundlesOnLaunch", false); }
    }

    public static bool DeployAllBundles
    {
        get { return Get("DeployAllBundles", false); }
    }

    public static bool DisableStreamingAudioCopy
    {
        get { return Get("DisableStreamingAudioCopy", false); }
    }

    private static bool Get(string name, bool defaultValue)
    {
        return PlayerPrefs.GetInt("AssetBundlePrefs." + name, defaultValue ? 1 : 0) != 0;
    }
}
