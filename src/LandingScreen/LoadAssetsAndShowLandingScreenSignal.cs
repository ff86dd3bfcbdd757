/*
 * Payload-free signal asking for assets to be loaded, then the landing screen.
 */
using strange.extensions.signal.impl;

namespace BravoNor.LandingScreen
{
    public class LoadAssetsAndShowLandingScreenSignal : Signal { }
}
