using BravoNor.Purchasing;

namespace BravoNor.Engine.Dtos
{
    /// <summary>
    /// The server's player info reply.
    /// </summary>
    public class PlayerInfoSummaryDto
    {
        public PurchaseHistorySummary PurchaseHistorySummary = new PurchaseHistorySummary();
    }
}
