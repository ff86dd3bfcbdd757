/*
 * Keeps a reference-counted registry of loaded Unity AssetBundles, and every heap instance shares
 * it through static dictionaries. GetBundle and LoadBundle either add a reference to an entry that
 * is already loaded, or load the bundle from its cached file after loading each dependency that
 * the assigned Manifest lists. Each dependency therefore holds one extra reference for every
 * bundle that needs it. ReleaseBundle gives back one reference and, at zero, unloads the bundle
 * and releases its recorded dependencies in turn. Manifest must be set before any real load, and
 * SoftUnloadAllLoadedBundles drops all bookkeeping at once.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BravoNor.Application;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Common
{
	/// <summary>
	/// One registry entry: the loaded bundle, which is null in simulated mode, and the number of
	/// outstanding references taken on it through GetBundle or LoadBundle.
	/// </summary>
	public class LoadedAssetBundle
	{
		public AssetBundle AssetBundle;
		public int RefCount;
		
		public LoadedAssetBundle(AssetBundle bundle)
		{
			// Starts at 1 because an entry is only created by the load that takes the first
			// reference.
			RefCount = 1;
			AssetBundle = bundle;
		}
	}

    /// <summary>
    /// Command that loads the named fallback bundle, or adds a reference if it is already loaded;
    /// this command never releases that reference.
    /// </summary>
    public class LoadFallbackBundle : HeroesCommand
    {
        [Inject]
        public AssetBundleHeap AssetBundleHeap { private get; set; }

        public override void Execute()
        {
            AssetBundleHeap.GetBundle("fallback_assets", AssetBundleHeap.LoadingPermission.Allowed);
        }
    }
	
	public class AssetBundleHeap
	{
		/// <summary>
		/// Static, so all instances share one set of entries keyed by bundle name.
		/// </summary>
		private static readonly Dictionary<string, LoadedAssetBundle> LoadedBundles = new Dictionary<string, LoadedAssetBundle>();
		/// <summary>
		/// Dependency names recorded for each bundle at load time, so ReleaseBundle releases
		/// exactly what LoadBundle acquired; simulated loads record nothing here.
		/// </summary>
		private static readonly Dictionary<string, string[]> BundleDependencies = new Dictionary<string, string[]>();

		public enum LoadingPermission
		{
			Allowed,
			NotAllowed,
		}

		[Inject]
		public AssetBundleCacheInterface Caching { private get; set; }
		
		[Inject]
		public ChannelLogger Logger { private get; set; }

		public AssetBundleManifest Manifest { get; set; }

		/// <summary>
		/// Returns the bundle and adds one reference, so two calls leave RefCount at 2 and need two
		/// ReleaseBundle calls. With NotAllowed, an unloaded bundle throws instead of loading. With
		/// Allowed it can still return null when LoadBundle gives up (no manifest, nothing cached)
		/// or in simulated mode.
		/// </summary>
		public AssetBundle GetBundle(string bundleName, LoadingPermission permission)
		{
			if (string.IsNullOrEmpty(bundleName))
			{
				Logger.LogWarning("RESOURCE_LOADING", "Trying to get assetbundle with null/empty name");
				return null;
			}

			Logger.LogVerbose("RESOURCE_LOADING", string.Format("Getting bundle {0}", bundleName));

			LoadedAssetBundle bundle;
			if (LoadedBundles.TryGetValue(bundleName, out bundle))
			{
				Logger.LogVerbose("RESOURCE_LOADING", string.Format("{0} already loaded", bundleName));
				++bundle.RefCount;
				return bundle.AssetBundle;
			}

			if (permission == LoadingPermission.NotAllowed)
			{
				throw new InvalidOperationException("Trying to get a bundle that hasn't been loaded: " + bundleName);
			}

			LoadBundle(bundleName);
			
			// Looked up again because LoadBundle reports failure only through logs or an
			// exception, not through a return value.
			return LoadedBundles.TryGetValue(bundleName, out bundle) ? bundle.AssetBundle : null;
		}

		/// <summary>
		/// Names whose load is in progress; a name that comes back here while dependencies are
		/// being loaded recursively is refused with an error instead of being loaded twice.
		/// </summary>
		private static readonly HashSet<string> PendingLoads = new HashSet<string>();
		/// <summary>
		/// Every name loaded so far, real or simulated; the heap only ever adds to it.
		/// </summary>
		public static readonly HashSet<string> BundlesUsed = new HashSet<string>();

		/// <summary>
		/// Takes one reference on the bundle, loading it and its dependencies if needed. Each
		/// dependency goes through this same method first, so a dependency that is already loaded
		/// just gains a reference. Failures before the file load log and return, while a failed
		/// file load throws.
		/// </summary>
		public void LoadBundle(string bundleName)
		{
			if (string.IsNullOrEmpty(bundleName))
			{
				Logger.LogWarning("RESOURCE_LOADING", "Trying to load assetbundle with null/empty name");
				return;
			}
			
			LoadedAssetBundle alreadyLoadedBundle;
			if (LoadedBundles.TryGetValue(bundleName, out alreadyLoadedBundle))
			{
				Logger.LogDebug("RESOURCE_LOADING", string.Format("{0} already loaded", bundleName));
				++alreadyLoadedBundle.RefCount;
				return;
			}
			
			// Simulated entries carry a null bundle and no dependency record, so ReleaseBundle
			// later only drops them from the registry.
			if (AssetBundlePrefs.SimulateBundles || AssetBundlePrefs.DisableAssetBundleDownload)
			{
				Logger.LogVerbose("RESOURCE_LOADING", "[Simulate] adding bundle " + bundleName);
				LoadedBundles.Add(bundleName, new LoadedAssetBundle(null));
				BundlesUsed.Add(bundleName);
				return;
			}
			
			float loadStartTime = Time.realtimeSinceStartup;

			if (PendingLoads.Contains(bundleName))
			{
				Logger.LogError("RESOURCE_LOADING", () => string.Format("bundle '{0}' was loaded while already loading!", bundleName));
				return;
			}

			Logger.LogDebug("RESOURCE_LOADING", string.Format("Loading asset bundle {0} from thread {1}", bundleName, Thread.CurrentThread.ManagedThreadId));
			
			PendingLoads.Add(bundleName);
			
			if (Manifest == null)
			{
				Logger.LogError("RESOURCE_LOADING", string.Format("Trying to load assetbundle {0} before AssetBundleManifest is loaded!", bundleName));
				// Clears the pending entry so a later load, once the manifest is assigned, can proceed.
				PendingLoads.Remove(bundleName);
				return;
			}

			int? bundleVersion = Caching.GetCachedVersion(bundleName);
			// The path is built with version 0 when nothing is cached, but the null check below
			// returns before that path is used.
			string filename = AssetBundleUtilities.GetPathForBundle(bundleName, bundleVersion ?? 0);

			if (bundleVersion == null)
			{
				PendingLoads.Remove(bundleName);
				Logger.LogError("RESOURCE_LOADING", string.Format("Tried to load an AssetBundle that wasn't cached [{0}]. Ignoring the load.", bundleName));
				return;
			}

			string[] dependencies = Manifest.GetAllDependencies(bundleName);
			if (dependencies.Length > 0)
			{
				Logger.LogDebug("RESOURCE_LOADING", string.Format("Loading {0} dependencies", dependencies.Length));
			}

			for (int dependencyIndex = 0; dependencyIndex < dependencies.Length; dependencyIndex++)
			{
				// Dependencies load before the bundle itself; each gains one reference, which
				// ReleaseBundle gives back when this bundle reaches zero.
				LoadBundle(dependencies[dependencyIndex]);
			}

			BundleDependencies.Add(bundleName, dependencies);
			AssetBundle bundle = AssetBundle.LoadFromFile(filename);
			
			if (bundle == null)
			{
				string errorMessage = string.Format("Failed to load {0} from {1}", bundleName, filename);
				Logger.LogError("RESOURCE_LOADING", errorMessage);
				// Before throwing, the pending entry and dependency list are cleared and the
				// dependency references are given back.
				PendingLoads.Remove(bundleName);
				BundleDependencies.Remove(bundleName);
				for (int dependencyIndex = 0; dependencyIndex < dependencies.Length; dependencyIndex++)
				{
					ReleaseBundle(dependencies[dependencyIndex]);
				}
				// A failed file load throws instead of returning, so GetBundle's Allowed path
				// never reaches its null return in this case.
				throw new ArgumentNullException(errorMessage);
			}

			var loadElapsedTimeMs = (Time.realtimeSinceStartup - loadStartTime) * 1000.0f;
			Logger.LogDebug("RESOURCE_LOADING", () => string.Format("It took {0} milliseconds to load assetbundle {1} from {2}.", loadElapsedTimeMs.ToString("0.0000"), bundleName, filename));
			
			PendingLoads.Remove(bundleName);
			
			bundle.name = bundleName;
			LoadedBundles.Add(bundleName, new LoadedAssetBundle(bundle));
			BundlesUsed.Add(bundleName);
		}

		public void ReleaseBundle(string bundleName)
		{
			LoadedAssetBundle bundle;
			if (!LoadedBundles.TryGetValue(bundleName, out bundle))
			{
				Logger.LogWarning("RESOURCE_LOADING", string.Format("Trying to ReleaseBundle {0}, but it isn't loaded!", bundleName));
				return;
			}

			// Only the last release unloads the bundle, and Unload(true) also destroys objects
			// loaded from it. Dependencies are released after the entry is removed, which can
			// cascade further down the chain.
			if (--bundle.RefCount == 0)
			{
				if (bundle.AssetBundle != null)
				{
					float unloadStartTime = Time.realtimeSinceStartup;
					bundle.AssetBundle.Unload(true);
					float unloadElapsedTimeMs = (Time.realtimeSinceStartup - unloadStartTime) * 1000;
					Logger.LogDebug("RESOURCE_LOADING", () => string.Format("It took {0} milliseconds to unload assetbundle {1}.", unloadElapsedTimeMs.ToString("0.0000"), bundleName));
				}
				
				LoadedBundles.Remove(bundleName);

				string[] dependencies;
				if (BundleDependencies.TryGetValue(bundleName, out dependencies))
				{
					for (int i = 0; i < dependencies.Length; ++i)
					{
						ReleaseBundle(dependencies[i]);
					}
					
					BundleDependencies.Remove(bundleName);
				}
			}
		}

		public void SoftUnloadAllLoadedBundles()
		{
			UnloadAllLoadedBundles(false);
		}
		
		/// <summary>
		/// Unloads every real bundle with the given flag, then forgets all entries, dependency
		/// records and pending loads whatever their reference counts; BundlesUsed is left
		/// untouched. SoftUnloadAllLoadedBundles passes false.
		/// </summary>
		private void UnloadAllLoadedBundles(bool forceUnload)
		{
			foreach (KeyValuePair<string, LoadedAssetBundle> loadedBundle in LoadedBundles)
			{
				// Note: if forceUnload is false, we'll still have a dangling reference and keep the bundle in memory.
				// Any further LoadAsset call will just return the dangling asset, which is gonna be okay unless we screwed something up.
				if (loadedBundle.Value.AssetBundle != null)
				{
					loadedBundle.Value.AssetBundle.Unload(forceUnload);
				}
			}
			
			if (PendingLoads.Count > 0)
			{
				Logger.LogError("RESOURCE_LOADING", "Trying to clear all loaded bundles but a load is pending.");
			}
			
			// Just in case this operation races with someone trying to load an asset, let's remove pending loads and hope everything was gonna be fine.
			// Worse case scenario, we load extra data unnecessarily, yolo.
			LoadedBundles.Clear();
			BundleDependencies.Clear();
			PendingLoads.Clear();
		}

		public bool IsBundleLoaded(string bundleName)
		{
			return LoadedBundles.ContainsKey(bundleName);
		}

		public int GetNumLoadedBundles()
		{
			return LoadedBundles.Count;
		}
	}
}
