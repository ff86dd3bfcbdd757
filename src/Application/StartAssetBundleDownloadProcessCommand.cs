/*
 * Dispatches the start-download signal without retaining itself, so the command ends as soon as
 * the dispatch returns.
 */
using BravoNor.ContentDelivery;
using UnityEngine;

namespace BravoNor.Application
{
    public class StartAssetBundleDownloadProcessCommand : TimedCommand
    {
        public StartAssetBundleDownloadProcessCommand()
        {
        }

        [Inject]
        public StartAssetBundleDownloadProcessSignal StartAssetBundleDownloadProcessSignal { private get; set; }

        protected override void OnExecute()
        {
            StartAssetBundleDownloadProcessSignal.Dispatch();
        }
    }
}
