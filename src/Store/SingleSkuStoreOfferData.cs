/*
 * A concrete store offer backed by one platform SKU, adding its price, SKU id and currency to the
 * shared display fields. Subclasses such as the combo offer extend its SKU list, currency test and
 * text form.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Store
{
    public class SingleSkuStoreOfferData : StoreOffer
    {
        public string Price;
        public string SkuId;
        public string SkuCurrency;

        /// <summary>
        /// Always returns a one-element list, even when SkuId is null.
        /// </summary>
        public override List<String> GetAllPlatformSkuIdsInOffer()
        {
            List<String> skuIds = new List<String>();
            skuIds.Add(SkuId);
            return skuIds;
        }

        public override bool ContainsSilverPurchaseSku()
        {
            // The currency match is exact and case-sensitive, so "Silver" does not count.
            return !string.IsNullOrEmpty(SkuCurrency) && SkuCurrency == "silver";
        }

        public override string ToString()
        {
            // Puts the base offer fields first so that subclasses can append their own fields in
            // turn.
            return string.Format("{0}, Price: {1}, SkuId: {2}, SkuCurrency: {3}", base.ToString(), Price, SkuId, SkuCurrency);
        }
    }
}
