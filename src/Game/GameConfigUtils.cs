using BravoNor.Progression;

namespace BravoNor.Game
{
    /// <summary>
    /// Questions about the match setup in GameConfig.
    /// </summary>
    public class GameConfigUtils
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        /// <summary>
        /// Null until a hero is chosen.
        /// </summary>
        public string GetPlayerHeroId()
        {
            return GameConfig.PlayerSelectionData.HeroId;
        }

        /// <summary>
        /// A match can be conceded while one is being played, except in the first-time tutorial.
        /// </summary>
        public bool CanConcede()
        {
            return GameConfig.IsGameInProgress && !ProgressionUtility.InFtueProgression();
        }
    }
}
