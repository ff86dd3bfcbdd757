using BravoNor.Engine;

namespace BravoNor.Engine.Dtos
{
    /// <summary>
    /// Who plays one side of a match and with what: player, hero and deck.
    /// </summary>
    public class PlayerSelectionData
    {
        public string PlayerId;
        public string PlayerName;
        public FactionType Faction;
        public string HeroId;
        public string HeroAssetId;
        public string DeckId;
        public bool CanMulligan;
        public string TrackingSamplingKey;
        public bool IsTracked;
    }
}
