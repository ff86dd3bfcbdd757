/*
 * Stores the asset bundle manifest version as text in a file at a fixed path. It parses that text
 * into an int, which Read caches for GetValue.
 */
using System.IO;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Game
{
	public class ManifestVersion
	{
		[Inject]
		public FileSystem FileSystem { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		private int? ReadVersion;

		public void Write(string text)
		{
			string data = text;
			string manifestVersionPath = AssetBundleManifestVersionPathsProvider.GetManifestVersionPath();
			FileSystem.WriteAllTextToFile(manifestVersionPath, data);
		}

		public bool HasFile()
		{
			string manifestVersionPath = AssetBundleManifestVersionPathsProvider.GetManifestVersionPath();
			return FileSystem.FileExists(manifestVersionPath);
		}

		public virtual int Parse(string text)
		{
			text = text ?? string.Empty;
			// Null becomes an empty string, which int.Parse rejects with a FormatException, as it
			// does any non-numeric text.
			return int.Parse(text);
		}

		public virtual int Read()
		{
			string manifestVersionPath = AssetBundleManifestVersionPathsProvider.GetManifestVersionPath();

			var text = File.ReadAllText(manifestVersionPath);

			ReadVersion = Parse(text);

			return ReadVersion.Value;
		}

		public virtual int GetValue()
		{
			if (!AssetBundlePrefs.SimulateBundles && (!ReadVersion.HasValue))
			{
				Logger.LogError("DOWNLOADS", "Reading AssetVersion too soon!");
			}
			// Before any Read this returns 0, logging an error unless bundles are being simulated.
			return ReadVersion ?? default(int);
		}
	}
}
