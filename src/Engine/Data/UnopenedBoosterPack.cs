using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// A pack the player has received but not opened yet, with what it will reveal.
    /// </summary>
    public class UnopenedBoosterPack
    {
        public string PackTypeId;
        public List<BoosterPackContents> Contents = new List<BoosterPackContents>();
    }
}
