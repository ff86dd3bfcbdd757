/*
 * Read-only view of one billing transaction: its id, SKU, bridge state and type, price, timestamp,
 * receipt, extra info and error.
 */
namespace BravoNor.Application
{
    public interface HeroesNimbleMtxTransaction
    {
        string GetTransactionId();
        string GetItemSku();
        NimbleBridge_MTXTransaction.State GetTransactionState();
        NimbleBridge_MTXTransaction.Type GetTransactionType();
        float GetPriceDecimal();
        double GetTimestamp();
        string GetReceipt();
        string GetAdditionalInfo();
        HeroesNimbleError GetError();
    }
}
