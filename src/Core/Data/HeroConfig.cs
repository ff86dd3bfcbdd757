using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// The static definition of a hero. Guid is the hero id used by the inventory, decks and
    /// icons; Colors holds the hero's classes as flags.
    /// </summary>
    public class HeroConfig
    {
        public string Guid;
        public string AssetId;
        public FactionType Faction;
        public CardColor Colors;
        public string DescriptionLocTag;
        public List<int> SuperpowerCardIds = new List<int>();
    }
}
