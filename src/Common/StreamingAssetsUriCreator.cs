using System;
using UnityEngine;

namespace BravoNor.Common
{
    public class StreamingAssetsUriCreator : AssetBundleUriCreatorInterface
    {
        public string CreateUriFromAssetBundleName(string assetBundleName)
        {
            string bundlePath = UnityEngine.Application.streamingAssetsPath + "/AssetBundles/" + assetBundleName;

            // On Android all files must be local, so we have to point to apk application folder, and WWW only supports 'file://'
            if (!bundlePath.Contains("file://"))
            {
                bundlePath = "file://" + bundlePath;
            }

            return bundlePath;
        }
    }
}
