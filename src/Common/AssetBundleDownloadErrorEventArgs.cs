/*
 * Event data for a failed bundle download, carrying the URI, the message and an optional error
 * code that defaults to 0.
 */
using System;

namespace BravoNor.Common
{
    public class AssetBundleDownloadErrorEventArgs : EventArgs
    {
        public AssetBundleDownloadErrorEventArgs(string uri, string errorMessage, int errorCode = 0)
        {
            Uri = uri;
            ErrorMessage = errorMessage;
            ErrorCode = errorCode;
        }

        public string Uri { get; private set; }
        public string ErrorMessage { get; private set; }
        public int ErrorCode { get; private set; }

        /// <summary>
        /// Classifies by message text only. A message containing "Failed to decompress" is a
        /// DiskError, and anything else is a NetworkError.
        /// </summary>
        public AssetBundleErrorType GetErrorTypeFromMessage()
        {
            if (ErrorMessage.Contains("Failed to decompress"))
            {
                return AssetBundleErrorType.DiskError;
            }

            return AssetBundleErrorType.NetworkError;
        }
    }
}
