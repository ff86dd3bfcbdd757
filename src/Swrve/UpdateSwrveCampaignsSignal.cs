using System;
using strange.extensions.signal.impl;

namespace BravoNor.Swrve
{
    /// <summary>
    /// Asks for the player's Swrve campaign resources to be fetched again; the callback tells
    /// whether that worked.
    /// </summary>
    public class UpdateSwrveCampaignsSignal : Signal<Action<bool>>
    {
    }
}
