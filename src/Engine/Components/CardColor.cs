namespace BravoNor.Engine.Components
{
    /// <summary>
    /// A card's or hero's classes as flags: five plant and five zombie classes. A hero usually
    /// holds two; a card one, several, or none (Colorless).
    /// </summary>
    [System.Flags]
    public enum CardColor
    {
        Colorless = 0,
        Guardian = 1 << 0,
        Kabloom = 1 << 1,
        MegaGro = 1 << 2,
        Smarty = 1 << 3,
        Solar = 1 << 4,
        Brainy = 1 << 5,
        Hearty = 1 << 6,
        Hungry = 1 << 7,
        Madcap = 1 << 8,
        Sneaky = 1 << 9
    }
}
