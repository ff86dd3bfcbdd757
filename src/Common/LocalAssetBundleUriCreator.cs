/*
 * Turns a bundle name or path into an absolute URI string. Rooted paths and well-formed absolute
 * URIs are passed through, and other paths are first joined onto the injected root asset bundles
 * folder. CreateUriFromAssetBundleName goes through the same steps.
 */
using BravoNor.Application;
using System;

namespace BravoNor.Common
{
    public class LocalAssetBundleUriCreator : AssetBundleUriCreatorInterface
    {
        [Inject]
        public FilePaths FilePaths
        {
            private get;
            set;
        }

        public string CreateUriFromRelativeAssetBundlePath(string assetBundlePath)
        {
            string path = assetBundlePath;

            // If the path is to a relative path on disk, convert it to an absolute path
            if (IsRelativePath(assetBundlePath) && !IsWellFormedAbsoluteUri(assetBundlePath))
            {
                // Example: root "/data/bundles" and "ui/common" give "/data/bundles/ui/common"
                // before Uri parses it.
                path = System.IO.Path.Combine(FilePaths.GetRootAssetBundlesPath(), path);
            }

            // new Uri throws UriFormatException if the path is still not absolute, for example
            // when the root folder itself is relative.
            Uri uri = new Uri(path);

            return uri.AbsoluteUri;
        }

        private bool IsRelativePath(string path)
        {
            return !System.IO.Path.IsPathRooted(path);
        }

        private bool IsWellFormedAbsoluteUri(string path)
        {
            Uri result;
            return Uri.TryCreate(path, UriKind.Absolute, out result);
        }

        public string CreateUriFromAssetBundleName(string assetBundleName)
        {
            return CreateUriFromRelativeAssetBundlePath(assetBundleName);
        }
    }
}
