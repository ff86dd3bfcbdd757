namespace BravoNor.Engine.Components
{
    /// <summary>
    /// The keyword abilities a card frame shows an icon for.
    /// </summary>
    public enum SpecialAbilityType
    {
        Ambush,
        Armor,
        Deadly,
        Frenzy,
        StrikeThroughDamage,
        Truestrike,
        Unhurtable
    }
}
