using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.PackOpening
{
    /// <summary>
    /// The packs a pack opening screen shows, in opening order.
    /// </summary>
    public class PackOpeningScreenConfig
    {
        public IList<UnopenedBoosterPack> Packs = new List<UnopenedBoosterPack>();
    }
}
