// Stand-in for the rules engine's card definition: the printed values of a card the match is built from.
using System.Collections.Generic;

namespace BravoNor.Engine
{
    public class CardDefinition
    {
        public int Guid;
        public int SunCost;
        public int Attack;
        public int Health;
        public bool IsFighter;
        public List<int> Subtypes = new List<int>();
    }
}
