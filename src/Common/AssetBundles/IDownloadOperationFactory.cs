/*
 * Creates an IDownloadOperation from a URL string and a Unity Hash128 version.
 */
using UnityEngine;

namespace BravoNor.Common.AssetBundles
{
	public interface IDownloadOperationFactory
	{
		IDownloadOperation CreateCachedDownloadOperation(string url, Hash128 versionHash);
	}
}
