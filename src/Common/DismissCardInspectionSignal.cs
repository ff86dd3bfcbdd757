using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// Closes the card inspection overlay when it is open.
    /// </summary>
    public class DismissCardInspectionSignal : Signal
    {
    }
}
