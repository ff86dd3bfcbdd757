using System;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.injector.api;

using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Utilities;
using BravoNor.Game;

namespace BravoNor.ContentDelivery
{
    /// <summary>
    /// Runs as one step of a command sequence. Release lets the sequence go on and Fail stops it,
    /// so every path must end in exactly one of them.
    /// </summary>
    public class CheckForManifestUpdatesCommand : TimedCommand
    {
        [Inject]
        public ManifestUpdater ManifestUpdater { private get; set; }

        [Inject]
        public ManifestVersion ManifestVersion { private get; set; }

        [Inject]
        public AssetBundleUriCreatorInterface UriCreator { private get; set; }

        [Inject]
        public NimbleNetwork NimbleNetwork { private get; set; }

        [Inject]
        public ManifestDownloadErrorSignal ManifestDownloadErrorSignal { private get; set; }

        public CheckForManifestUpdatesCommand() : base()
        {
        }

        protected override void OnExecute()
        {
            // Retain keeps the sequence waiting, because the update finishes later through a
            // callback.
            Retain();

			// Only an unreachable network counts as offline here; a cellular connection goes on to
			// the update.
			if(NimbleNetwork.GetNetworkStatus() == NimbleBridge_Network.NimbleBridge_Network_Status.NotReachable)
			{
                if (ManifestUpdater.SomeManifestExistsLocally())
                {
                    // No way to update from the server since we're offline,
                    // proceed with the local ones we have
                    Release();
                }
                else
                {
                    // No way to update from the server since we're offline,
                    // and we don't have any local manifests. Bail with an exception.
                    Fail();
                    // Fail has already been called, so the sequence is stopped before this throws.
                    throw new Exception("Not connected to the internet and without usable local manifest data.");
                }
                return; // Don't wait for the ManifestUpdater to do its thing because it won't
            }

            ManifestUpdater.CompleteSignal.AddListener(OnManifestUpdaterComplete);
            ManifestUpdater.UpdateManifest(UriCreator);
        }

        private void OnManifestUpdaterComplete(int? newVersion, AssetBundleDownloadErrorEventArgs args)
        {
            // Removed first because ManifestUpdater is bound without ToSingleton. A listener left
            // on it would run again on a later dispatch.
            ManifestUpdater.CompleteSignal.RemoveListener(OnManifestUpdaterComplete);
            if (newVersion != null)
            {
                // Persisting the version is what lets a later offline start find the local
                // manifest through SomeManifestExistsLocally.
                ManifestVersion.Write(((int)newVersion).ToString());
                Release();
            }
            else
            {
                // The error is dispatched before Fail so analytics records it whether or not the
                // sequence goes on.
                ManifestDownloadErrorSignal.Dispatch(args);
                Fail();
            }
        }
    }
}
