// Part of the game server stand-in: the store's catalog (Resources/DataAssets/Catalog.json), what each SKU costs and what its product grants.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// A product grants gems (earned) and booster packs; a pack holds CARDS_PER_PACK cards drawn
    /// from the card set its pack type names, added to the inventory at once and kept as an
    /// unopened pack for the client to show.
    /// </summary>
    public class StoreCatalog
    {
        private const int CARDS_PER_PACK = 5;

        private readonly JArray Skus = new JArray();
        private readonly JArray Products = new JArray();
        private readonly Random Random = new Random();

        public StoreCatalog(string assetsPath)
        {
            string file = Path.Combine(assetsPath ?? string.Empty, "Resources", "DataAssets", "Catalog.json");
            if (File.Exists(file))
            {
                JObject catalog = JObject.Parse(File.ReadAllText(file));
                Skus = catalog["Skus"] as JArray ?? Skus;
                Products = catalog["Products"] as JArray ?? Products;
            }
        }

        public JObject FindSku(string skuId)
        {
            return Skus.OfType<JObject>().FirstOrDefault(s => (string)s["Id"] == skuId);
        }

        public void Grant(JObject inventory, string productId, IEnumerable<JObject> cards)
        {
            JObject product = Products.OfType<JObject>().FirstOrDefault(p => (string)p["Id"] == productId);
            if (product == null)
            {
                return;
            }
            inventory["gemsEarned"] = (int)inventory["gemsEarned"] + ((int?)product["Gems"] ?? 0);
            foreach (string packType in (product["Packs"] as JArray ?? new JArray()).Select(p => (string)p))
            {
                List<JObject> cardsInSet = cards.Where(c => (string)c["Set"] == packType).ToList();
                var contents = new JArray();
                for (int i = 0; i < CARDS_PER_PACK && cardsInSet.Count > 0; i++)
                {
                    string cardId = (string)cardsInSet[Random.Next(cardsInSet.Count)]["Id"];
                    var owned = (JObject)inventory["cards"];
                    owned[cardId] = ((int?)owned[cardId] ?? 0) + 1;
                    contents.Add(new JObject { ["IsHero"] = false, ["Id"] = cardId });
                }
                ((JArray)inventory["unopenedPacks"]).Add(new JObject { ["PackTypeId"] = packType, ["Contents"] = contents });
            }
        }
    }
}
