/*
 * Stores the first non-empty currency code found among the catalog items in local data, and writes
 * and persists it only when it differs from the stored one.
 */
using System.Linq;
using BravoNor.LocalDataStore;

namespace BravoNor.Currency
{
    /// <summary>
    /// Remembers the currency the platform store prices in, for ad targeting.
    /// </summary>
    public class LocalDataLocalCurrencyUpdater
    {
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public virtual void UpdateLocalCurrency(NimbleBridge_MTXCatalogItem[] items)
        {
            // Null or empty codes are skipped; with no items, or none priced, currency is null and
            // nothing is written.
            string currency = items.Select(item => item.GetCurrency()).FirstOrDefault(c => !string.IsNullOrEmpty(c));
            if (currency == null || currency == LocalDataProvider.GetLocalData().LocalCurrency)
            {
                return;
            }
            LocalDataProvider.GetLocalData().LocalCurrency = currency;
            LocalDataProvider.PersistLocalData();
        }
    }
}
