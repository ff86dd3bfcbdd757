// Stand-in for the rules engine's BravoNor.Engine.SuperBlockTable: the super-block charge a hero gains, by chance out of 100.
using System.Collections.Generic;

namespace BravoNor.Engine
{
    public class SuperBlockTable
    {
        private readonly List<KeyValuePair<int, int>> Entries = new List<KeyValuePair<int, int>>();

        public void AddEntry(int chance, int chargeAmount)
        {
            Entries.Add(new KeyValuePair<int, int>(chance, chargeAmount));
        }
    }
}
