// Stand-in for NimbleBridge_MTXTransaction, a purchase transaction of the Nimble MTX SDK: its item, state, receipt (only when paid) and error.
public class NimbleBridge_MTXTransaction
{
    public enum State
    {
        Undefined,
        WaitingForPlatformResponse,
        WaitingForGameToConfirmItemGrant,
        WaitingForNimbleToFinalize,
        Complete
    }

    public enum Type
    {
        Purchase,
        Recovery
    }

    internal string TransactionId;
    internal string ItemSku;
    internal State TransactionState;
    internal Type TransactionType;
    internal float PriceDecimal;
    internal double Timestamp;
    internal string Receipt;
    internal NimbleBridge_Error Error = new NimbleBridge_Error();

    public string GetTransactionId()
    {
        return TransactionId;
    }

    public string GetItemSku()
    {
        return ItemSku;
    }

    public State GetTransactionState()
    {
        return TransactionState;
    }

    public Type GetTransactionType()
    {
        return TransactionType;
    }

    public float GetPriceDecimal()
    {
        return PriceDecimal;
    }

    public double GetTimestamp()
    {
        return Timestamp;
    }

    public string GetReceipt()
    {
        return Receipt;
    }

    public string GetAdditionalInfo()
    {
        return string.Empty;
    }

    public NimbleBridge_Error GetError()
    {
        return Error;
    }
}
