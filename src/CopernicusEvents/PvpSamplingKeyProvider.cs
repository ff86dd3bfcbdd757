using BravoNor.Game;
using Lanronix.Copernicus;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Samples PvP rows by the key the player's matchmaking was given, so a match's rows are all
    /// sampled in or all out; before any matchmaking, by the run's own key.
    /// </summary>
    public class PvpSamplingKeyProvider : SamplingKeyProvider
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        public override string GetSamplingKey()
        {
            string matchKey = GameConfig.PlayerSelectionData.TrackingSamplingKey;
            return string.IsNullOrEmpty(matchKey) ? base.GetSamplingKey() : matchKey;
        }
    }
}
