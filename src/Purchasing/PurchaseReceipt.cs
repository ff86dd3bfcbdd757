namespace BravoNor.Purchasing
{
    /// <summary>
    /// Proof of a paid platform purchase, sent to the server to be fulfilled. Receipts are the
    /// same purchase when their TransactionId is.
    /// </summary>
    public class PurchaseReceipt
    {
        public string PlatformSku;
        public string TransactionId;
        public string DeviceId;
        public PurchasePlatform Platform;
        public string Receipt;
        public string SynergyId;
        public string AdditionalInfo;
    }
}
