/*
 * Reports purchase counts, the last cash purchase time (nullable), and the total cash spend in
 * cents.
 */
using System;

namespace BravoNor.Purchasing
{

    public interface PurchaseInfoProvider
    {
        int PurchaseCountForProduct(string productId);
        int GetTotalPurchasesCount();
        DateTime? GetLastCashPurchaseDateTime();
        long GetTotalCashSpendInCents();
    }
}
