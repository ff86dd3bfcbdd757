/*
 * Reads the stored manifest version, loads the matching asset paths manifest and hands it to
 * AssetPathProvider. A null manifest triggers the failure behaviour and fails the command. The
 * base class reports the failure through ManifestDownloadErrorSignal, while the exception-throwing
 * subclass stops with an exception instead.
 */
using System;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.ContentDelivery;

namespace BravoNor.Game
{
	public class LoadAssetPathsManifestCommand : TimedCommand
	{
		[Inject]
		public AssetPathsManifestLoader AssetPathsManifestLoader { private get; set; }

		[Inject]
		public AssetPathProviderInterface AssetPathProvider { private get; set; }

		[Inject]
		public ManifestDownloadErrorSignal ManifestDownloadErrorSignal { private get; set; }

		[Inject]
		public FilePaths FilePaths { private get; set; }

		[Inject]
		public ManifestVersion ManifestVersion { private get; set; }

		protected virtual void PerformFailureBehavior()
		{
			var version = ManifestVersion.Read();
			var path = FilePaths.GetAssetBundlePathsManifestLocalCachePath(version);
			// The error names the cache path for the version just read, built through FilePaths
			// the same way the loader builds its path.
			ManifestDownloadErrorSignal.Dispatch(new AssetBundleDownloadErrorEventArgs(path, "Couldn't load cached version.", 0));
		}

		protected override void OnExecute()
		{
			var version = ManifestVersion.Read();
			var manifest = AssetPathsManifestLoader.LoadManifest(version);

			if (manifest == null)
			{
				PerformFailureBehavior();
				Fail();
				return;
			}

			AssetPathProvider.SetAssetPathsManifest(manifest);
		}
	}

	public class ExceptionThrowingLoadAssetPathsManifestCommand : LoadAssetPathsManifestCommand
	{
		protected override void PerformFailureBehavior()
		{
			throw new Exception("Loading asset paths manifest from bootstrap failed. This build is unusable.");
		}
	}
}
