/*
 * Models a single download as an object that is created, then started with Start. It reports
 * through five events, while its properties expose whether it has started, finished or failed,
 * plus its version hash, timings and size.
 */
using System;
using UnityEngine;

namespace BravoNor.Common.AssetBundles {
	public interface IDownloadOperation
	{
		event EventHandler<DownloadStartedEventArgs> DownloadStarted;
		event EventHandler<AssetBundleDownloadProgressEventArgs> DownloadProgress;
		event EventHandler<AssetBundleDownloadCompleteEventArgs> DownloadComplete;
		event EventHandler<AssetBundleDownloadErrorEventArgs> DownloadError;
		event EventHandler<CachingCompleteEventArgs> DownloadCached;

		string Url { get; }

		bool IsStarted { get; }

		bool IsError { get; }

		string ErrorMessage { get; }

		bool IsDone { get; }

		/// <summary>
		/// Version is a Unity Hash128, the same type the factory's versionHash parameter takes.
		/// </summary>
		Hash128 Version { get; }

		DateTime StartTime { get; }

		DateTime EndTime { get; }

		long DownloadSizeBytes { get; }

		void Start();
	}
}
