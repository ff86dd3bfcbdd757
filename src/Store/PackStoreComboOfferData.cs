/*
 * Extends the single-SKU offer with a second SKU's id, price, name and currency. A combo offer
 * therefore reports both platform SKU ids, and counts as a silver purchase if either of its SKUs
 * is priced in silver.
 */
using System.Collections.Generic;

namespace BravoNor.Store
{
    public class PackStoreComboOfferData : SingleSkuStoreOfferData
    {
        public string Sku2Id;
        public string Sku2Price;
        public string Sku2Name;
        public string Sku2Currency;

        /// <summary>
        /// Returns the primary SkuId first and Sku2Id second, with no null or duplicate checks.
        /// </summary>
        public override List<string> GetAllPlatformSkuIdsInOffer()
        {
            var skuIds = new List<string>();
            skuIds.Add(SkuId);
            skuIds.Add(Sku2Id);
            return skuIds;
        }

        public override bool ContainsSilverPurchaseSku()
        {
            // True when the base SkuCurrency or Sku2Currency equals "silver" exactly,
            // case-sensitive. Because && binds tighter than ||, the null check here guards only
            // Sku2Currency.
            return base.ContainsSilverPurchaseSku() || !string.IsNullOrEmpty(Sku2Currency) && Sku2Currency == "silver";
        }

        public override string ToString()
        {
            return string.Format("{0}, Sku2Id: {1}, Sku2Price: {2}, Sku2Name: {3}, Sku2Currency: {4}",
                base.ToString(), Sku2Id, Sku2Price, Sku2Name, Sku2Currency);
        }
    }
}
