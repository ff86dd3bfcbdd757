/*
 * Two small helpers for bundle naming: a URL escaper that turns only spaces into %20, and a bundle
 * descriptor that also keeps a recapitalised local file name.
 */
using System;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Common
{
	public static class AssetBundleHelper
	{
		public static string EscapeUrl(string url)
		{
			return url.Replace(" ", "%20");
		}
	}

	public class AssetBundleInfo
	{
		public AssetBundleInfo(string assetBundleName, Hash128 versionHash)
		{
			AssetBundleName = assetBundleName;
			VersionHash = versionHash;
		}

		private string AssetBundleNameField;

		public string AssetBundleName
		{
			get
			{
				return AssetBundleNameField;
			}
			set
			{
				AssetBundleNameField = value;
				// Case-sensitive replacement of every occurrence, so "boards_ui" becomes
				// "Boards_ui"; a null name throws here.
				LocalFileSystemAssetBundleName = value.Replace("boards", "Boards").Replace("carddata", "CardData");
			}
		}

		public string LocalFileSystemAssetBundleName { get; private set; }
		
		public Hash128 VersionHash { get; private set; }
	}
}
