using strange.extensions.signal.impl;
using BravoNor.CopernicusEvents;

namespace BravoNor.CopernicusEvents 
{
    /// <summary>
    /// Carries an asset bundle download event for sending to Copernicus.
    /// </summary>
    public class SendCopernicusAssetBundleDownloadEventSignal : Signal<CopernicusAssetBundleDownloadEvent>
    {
    }
}
