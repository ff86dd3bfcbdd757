namespace BravoNor.Engine.Components
{
    /// <summary>
    /// Abilities an effect can grant a card.
    /// </summary>
    public enum GrantableAbilityType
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
