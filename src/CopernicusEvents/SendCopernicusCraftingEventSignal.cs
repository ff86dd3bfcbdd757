using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Carries a crafting event for sending to Copernicus.
    /// </summary>
    public class SendCopernicusCraftingEventSignal : Signal<CraftingEvent>
    {
    }
}
