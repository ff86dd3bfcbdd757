using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    /// <summary>
    /// A card's values as the match has them now.
    /// </summary>
    public class EntityState
    {
        public int Attack;
        public int Health;
        public List<SpecialAbilityType> Abilities = new List<SpecialAbilityType>();
    }
}
