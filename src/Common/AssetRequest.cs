/*
 * Pooled record of one asset bundle request: its URL, a bundle name taken from the URL's last
 * segment, the loaded bundle or error text, and signals for success or error. Returning it to the
 * pool clears the data fields but leaves both signals and their listeners untouched.
 */
using BravoNor.Engine;
using strange.extensions.signal.impl;
using System.IO;
using UnityEngine;

namespace BravoNor.Common
{
    public class AssetRequest : Poolable
    {
        public string Url { get; private set; }
        public string BundleName { get; private set; }

        public AssetBundle AssetBundle;

        public string Error { get; set; }

        public readonly Signal<AssetRequest> SuccessSignal = new Signal<AssetRequest>();
        public readonly Signal<AssetRequest> ErrorSignal = new Signal<AssetRequest>();

        public virtual void HandleReturnToPool(InstanceManager instanceManager)
        {
            Url = string.Empty;
            BundleName = string.Empty;
            Error = string.Empty;

            AssetBundle = null;
        }

        public void SetUrl(string url)
        {
            Url = url;

            // The last path segment becomes the name, e.g. "a/b/ui_common" gives "ui_common".
            BundleName = Path.GetFileName(url);
        }
    }
}
