namespace BravoNor.Core.Data
{
    /// <summary>
    /// One side of a campaign battle: its hero and deck (empty when the player picks them), how
    /// the hero is chosen, and the side's parameters.
    /// </summary>
    public class NodePlayerConfig
    {
        public string HeroId;
        public string DeckId;
        public HeroSelectionMode HeroSelection = HeroSelectionMode.Default;
        public NodePlayerParameters Parameters = new NodePlayerParameters();
    }
}
