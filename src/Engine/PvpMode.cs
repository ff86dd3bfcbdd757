namespace BravoNor.Engine
{
    /// <summary>
    /// The PvP mode chosen: a casual or ranked match from the queue, or a challenge to a specific
    /// opponent.
    /// </summary>
    public enum PvpMode
    {
        None,
        Casual,
        Ranked,
        PvpChallenge
    }
}
