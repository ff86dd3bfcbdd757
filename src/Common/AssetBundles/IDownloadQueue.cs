/*
 * Collects download operations and starts them together. It reports success and failure counts,
 * raises a Finished event, and can check whether a URI has an active download.
 */
using System;

namespace BravoNor.Common.AssetBundles
{
	public interface IDownloadQueue
	{
		event EventHandler<DownloadsFinishedEventArgs> Finished;

		void AddDownloadOperation(IDownloadOperation downloadOperation);

		bool IsStarted { get; }
		
		bool IsFinished { get; }

		int SuccessfulDownloadsCount { get; }

		int FailedDownloadsCount { get; }

		void StartDownloads();
		void Update();

		bool ContainsActiveDownload(string uri);
	}
}
