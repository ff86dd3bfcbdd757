using System.IO;
using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Common;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Utilities {
  public class InstallPostFtueStreamingAudioSignal : strange.extensions.signal.impl.Signal {
  }

  // base class for copying streaming banks from an AssetBundle into the PersistentDataPath
  // the subclass specifies the AssetBundle to load
  public abstract class CopyStreamingAudioFromAssetBundleCommand : TimedCommand {
    protected abstract string StreamingBankBundle { get; }

    /// <summary>
    /// The path ends with a slash, so file names are added straight onto it.
    /// </summary>
    static readonly string CacheDir = string.Format("{0}/streaming_audio/", UnityEngine.Application.persistentDataPath);

    [Inject]
    public AssetBundleHeap AssetBundleHeap { private get; set; }

    [Inject]
    public ChannelLogger Logger { private get; set; }

    [Inject]
    public AutomationServerData AutomationServerData { private get; set; }

    [Inject]
    public global::AssetBundleCacheInterface CachingInterface { private get; set; }

    protected override void OnExecute() {
      // Returning early also skips the duration metric, which keeps its old value.
      if (global::AssetBundlePrefs.DisableStreamingAudioCopy) {
        return;
      }

      var startTime = Time.realtimeSinceStartup;

      if (ShouldCopyStreamingBanks()) {
        CopyStreamingBanks();
      }

      AutomationServerData.CopyStreamingAudioFromAssetBundleDuration = Time.realtimeSinceStartup - startTime;
    }

    private string GetVersionFileName() {
      // return a file that has the same name as the bundle, but ends in "_version"
      int lastSlash = StreamingBankBundle.LastIndexOf('/') + 1;
      // For example, "audio/streaming_banks" becomes CacheDir + "streaming_banks_version".
      return CacheDir + StreamingBankBundle.Substring(lastSlash) + "_version";
    }

    private bool ShouldCopyStreamingBanks() {
      if (!File.Exists(GetVersionFileName())) {
        return true;
      }

      // load the serialized hash in the cache
      var cachedHash = Hash128.Parse(File.ReadAllText(GetVersionFileName()));
      // compute the hash of the bundle from the manifest
      var bundleHash = ComputeHash();

      // convert them to strings where any load failures (for the bundle) would result in an empty string, thus a mismatch
      return cachedHash.ToString() != bundleHash.ToString();
    }

    private Hash128 ComputeHash() {
      if (AssetBundleHeap.Manifest == null) {
        Logger.LogError("AUDIO", "Can't copy streaming assets due to no AssetBundleManifest!");
        // A default hash will not match a real cached hash, so the copy is tried again.
        return new Hash128();
      }

      return AssetBundleHeap.Manifest.GetAssetBundleHash(StreamingBankBundle);
    }

    private void CopyStreamingBanks() {
      // This is potentially called during FTUE, so we need to load the bundle from the disk,
      // but first we need to make sure that we still had a cached entry after FTUE, because we might not have it if the user was on wifi.
      var cacheVersion = CachingInterface.GetCachedVersion(StreamingBankBundle);
      // A null version means the bundle was never cached, and loading it here would mean
      // downloading it.
      if (cacheVersion == null) {
        Logger.LogWarning("AUDIO", string.Format("Skipping copying from {0} because the bundle isn't cached!", StreamingBankBundle));
        return;
      }

      var bundle = AssetBundleHeap.GetBundle(StreamingBankBundle, AssetBundleHeap.LoadingPermission.Allowed);
      if (bundle == null) {
        Logger.LogError("AUDIO", "Couldn't load streaming banks asset bundle!");
        return;
      }

      var assetPaths = bundle.GetAllAssetNames();
      CopyAssetsToCache(assetPaths, (asset) => bundle.LoadAsset(asset) as TextAsset);
      // The bundle is released before the version file is written. If a write fails partway
      // through, the version is never saved and the copy runs again next time.
      AssetBundleHeap.ReleaseBundle(StreamingBankBundle);

      // update version so we don't copy if we don't need to
      File.WriteAllText(GetVersionFileName(), ComputeHash().ToString());
    }

    private void CopyAssetsToCache(string[] assetPaths, System.Func<string, TextAsset> loadFn) {
      // CreateDirectory does nothing if the folder already exists.
      Directory.CreateDirectory(CacheDir);

      for (int i = 0; i < assetPaths.Length; ++i) {
        // HACK: workaround for invalid audiodata.bnk that crashes due to having 0 HIRC items which is disallowed in the latest wwise sdk
        if (assetPaths[i].Contains("112886587")) { // fireplace (13399) vs
          Logger.LogVerbose("AUDIO", string.Format("Skipping copying {0} (janky workaround)", assetPaths[i]));
          continue;
        }

        var textAsset = loadFn(assetPaths[i]);
        if (!textAsset) {
          Logger.LogError("AUDIO", string.Format("Couldn't load TextAsset for {0}", assetPaths[i]));
          continue;
        }

        // strip the extension from the destination path
        string dstPath = CacheDir + Path.GetFileNameWithoutExtension(assetPaths[i]);
        Logger.LogVerbose("AUDIO", string.Format("Copying {0} to {1}", assetPaths[i], dstPath));
        File.WriteAllBytes(dstPath, textAsset.bytes);
      }
    }
  }

  // ftue streaming banks
  public class CopyFtueStreamingAudioCommand : CopyStreamingAudioFromAssetBundleCommand {
    protected override string StreamingBankBundle {
      get {
        // We need to load the ftue streaming banks from disk, because we might not have loaded them if we started the app while on WIFI
        return "audio/ftue_streaming_banks";
      }
    }
  }

  // streaming banks
  public class CopyPostFtueStreamingAudioCommand : CopyStreamingAudioFromAssetBundleCommand {
    protected override string StreamingBankBundle {
      get {
        return "audio/streaming_banks";
      }
    }
  }
}
