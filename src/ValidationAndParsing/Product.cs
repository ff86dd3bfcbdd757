using System.Collections.Generic;

namespace ValidationAndParsing
{
    /// <summary>
    /// What buying a SKU grants: gems and booster packs, named by pack type.
    /// </summary>
    public class Product
    {
        public string Id;
        public int Gems;
        public List<string> Packs = new List<string>();
    }
}
