namespace BravoNor.Game
{
    /// <summary>
    /// A turn inside a phase, when a player answers something out of turn.
    /// </summary>
    public enum SubTurn
    {
        None,
        Mulligan,
        SelectTarget,
        Superblock
    }
}
