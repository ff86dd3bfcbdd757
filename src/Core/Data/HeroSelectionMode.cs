namespace BravoNor.Core.Data
{
    /// <summary>
    /// Default: the node's hero is played. PlayerChoice: the player's selected hero is.
    /// </summary>
    public enum HeroSelectionMode
    {
        Default,
        PlayerChoice
    }
}
