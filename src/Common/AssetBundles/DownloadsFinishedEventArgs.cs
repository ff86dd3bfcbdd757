/*
 * Event arguments with a successful and a failed download count. Both are set only by the
 * constructor, so a handler sees the counts as they were when the event was raised.
 */
using System;

namespace BravoNor.Common.AssetBundles
{
    public class DownloadsFinishedEventArgs : EventArgs
    {
        public DownloadsFinishedEventArgs(int successfulDownloadsCount, int failedDownloadsCount)
        {
            SuccessfulDownloadsCount = successfulDownloadsCount;
            FailedDownloadsCount = failedDownloadsCount;
        }

        public int SuccessfulDownloadsCount { get; private set; }
        public int FailedDownloadsCount { get; private set; }
    }
}
