namespace BravoNor.Engine.Dtos
{
    /// <summary>
    /// Body of a gem purchase commit: the catalog SKU bought and the gems it costs.
    /// </summary>
    public class CommitGemsPurchaseRequestDto
    {
        public string Sku;
        public int GemCost;

        public override string ToString()
        {
            return string.Format("Sku: {0}, GemCost: {1}", Sku, GemCost);
        }
    }
}
