namespace BravoNor.Core.Data
{
    /// <summary>
    /// Which matches a quest counts. The quest code spells the match kinds two ways; each spelling
    /// is the same kind.
    /// </summary>
    public enum GameType
    {
        Any,
        Pve,
        PVE = Pve,
        Pvp,
        PVP = Pvp
    }
}
