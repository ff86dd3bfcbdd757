namespace BravoNor.Engine
{
    /// <summary>
    /// The side a hero, card or player is on. All matches either side where a filter allows it.
    /// </summary>
    public enum FactionType
    {
        Invalid,
        Plants,
        Zombies,
        All,
        Unknown,
        BOSS,
        Coop
    }
}
