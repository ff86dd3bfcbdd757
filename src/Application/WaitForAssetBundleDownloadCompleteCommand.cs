/*
 * Retains the command until the asset bundle download completes; if it already has, the memorial
 * calls Release at once.
 */
namespace BravoNor.Application
{
    public class WaitForAssetBundleDownloadCompleteCommand : TimedCommand
    {
        public WaitForAssetBundleDownloadCompleteCommand()
        {
        }

        [Inject]
        public SignalMemorial DownloadCompleteSignal { private get; set; }
		
        protected override void OnExecute()
        {
            Retain();
            DownloadCompleteSignal.AddOnce(Release);
        }
    }
}
