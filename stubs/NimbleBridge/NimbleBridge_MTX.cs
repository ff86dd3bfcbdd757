// Stand-in for NimbleBridge_MTX, the Nimble SDK's billing component: products come from the platform store's list (StreamingAssets/Nimble/MtxCatalog.json); no purchase is ever charged unless a test's own call says so.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

public class NimbleBridge_MTX
{
    public const string ERROR_DOMAIN = "NimbleMTX";

    public enum ErrorCode
    {
        ItemUnavailable = 20001,
        CatalogUnavailable = 20002,
        PurchaseNotCharged = 20003,
        UnknownTransaction = 20004
    }

    public delegate void RefreshCallback(NimbleBridge_Error error);
    public delegate void TransactionCallback(NimbleBridge_MTXTransaction transaction);

    private static readonly NimbleBridge_MTX Instance = new NimbleBridge_MTX();
    private static readonly HashSet<string> SkusPaidByTest = new HashSet<string>();

    private NimbleBridge_MTXCatalogItem[] Items;
    private readonly List<NimbleBridge_MTXTransaction> Unfinalized = new List<NimbleBridge_MTXTransaction>();

    public static NimbleBridge_MTX GetComponent()
    {
        return Instance;
    }

    /// <summary>
    /// For tests only: the next purchase of this SKU is charged. Nothing in the game calls this.
    /// </summary>
    public static void SetNextPurchasePaidByTest(string sku)
    {
        lock (SkusPaidByTest)
        {
            SkusPaidByTest.Add(sku);
        }
    }

    public NimbleBridge_Error RefreshAvailableItems(RefreshCallback onRefreshed)
    {
        NimbleBridge_Error error = LoadItems() ? new NimbleBridge_Error()
            : new NimbleBridge_Error(ERROR_DOMAIN, (int)ErrorCode.CatalogUnavailable, "The platform store has no product list");
        onRefreshed(error);
        return error;
    }

    /// <summary>
    /// The products the SDK last loaded; it loads them itself on first use, as it does when it starts.
    /// </summary>
    public NimbleBridge_MTXCatalogItem[] GetAvailableItems()
    {
        if (Items == null)
        {
            LoadItems();
        }
        return Items;
    }

    private bool LoadItems()
    {
        string file = Path.Combine(UnityEngine.Application.streamingAssetsPath, "Nimble", "MtxCatalog.json");
        Items = !File.Exists(file) ? new NimbleBridge_MTXCatalogItem[0] : JArray.Parse(File.ReadAllText(file)).OfType<JObject>()
            .Select(p => new NimbleBridge_MTXCatalogItem((string)p["Sku"], (decimal)p["Price"], (string)p["Currency"])).ToArray();
        return File.Exists(file);
    }

    /// <summary>
    /// A purchase the test did not mark paid completes uncharged, with no receipt.
    /// </summary>
    public NimbleBridge_Error PurchaseItem(string sku, TransactionCallback onPurchased)
    {
        NimbleBridge_MTXCatalogItem item = GetAvailableItems().FirstOrDefault(i => i.GetSku() == sku);
        var transaction = new NimbleBridge_MTXTransaction
        {
            TransactionId = Guid.NewGuid().ToString(),
            ItemSku = sku,
            TransactionType = NimbleBridge_MTXTransaction.Type.Purchase,
            PriceDecimal = item == null ? 0f : item.GetPriceDecimal(),
            Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000d,
            TransactionState = NimbleBridge_MTXTransaction.State.Complete
        };
        bool paid;
        lock (SkusPaidByTest)
        {
            paid = item != null && SkusPaidByTest.Remove(sku);
        }
        if (item == null)
        {
            transaction.Error = new NimbleBridge_Error(ERROR_DOMAIN, (int)ErrorCode.ItemUnavailable, "No product " + sku);
        }
        else if (!paid)
        {
            transaction.Error = new NimbleBridge_Error(ERROR_DOMAIN, (int)ErrorCode.PurchaseNotCharged, "The billing service did not charge the purchase");
        }
        else
        {
            transaction.TransactionState = NimbleBridge_MTXTransaction.State.WaitingForGameToConfirmItemGrant;
            transaction.Receipt = "receipt-" + transaction.TransactionId;
            Unfinalized.Add(transaction);
        }
        onPurchased(transaction);
        return transaction.Error;
    }

    /// <summary>
    /// Charged transactions the game has not finalized yet, as after a restart.
    /// </summary>
    public NimbleBridge_MTXTransaction[] GetRecoveredTransactions()
    {
        foreach (NimbleBridge_MTXTransaction transaction in Unfinalized)
        {
            transaction.TransactionType = NimbleBridge_MTXTransaction.Type.Recovery;
        }
        return Unfinalized.ToArray();
    }

    public NimbleBridge_Error FinalizeTransaction(string transactionId, TransactionCallback onFinalized)
    {
        NimbleBridge_MTXTransaction transaction = Unfinalized.FirstOrDefault(t => t.TransactionId == transactionId);
        if (transaction == null)
        {
            return new NimbleBridge_Error(ERROR_DOMAIN, (int)ErrorCode.UnknownTransaction, "No unfinalized transaction " + transactionId);
        }
        Unfinalized.Remove(transaction);
        transaction.TransactionState = NimbleBridge_MTXTransaction.State.Complete;
        onFinalized(transaction);
        return new NimbleBridge_Error();
    }
}
