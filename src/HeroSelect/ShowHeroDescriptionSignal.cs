/*
 * Signal carrying a single HeroConfig to its listeners.
 */
using BravoNor.Core.Data;
using strange.extensions.signal.impl;

namespace BravoNor.HeroSelect
{
    public class ShowHeroDescriptionSignal : Signal<HeroConfig>
    {
    }
}
