namespace BravoNor.Engine.Components
{
    /// <summary>
    /// Card rarity; the values are the card data's numeric rarity (R1 to R4). Sets without
    /// rarity are told apart by CardData.IsRarityZero.
    /// </summary>
    public enum RarityValue
    {
        Common = 1,
        Uncommon = 2,
        Rare = 3,
        Epic = 4
    }
}
