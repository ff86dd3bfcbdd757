/*
 * Fills the game config's opponent selection data before the match. For a PvP match type it copies
 * the data held in the PvP model; otherwise it builds AI data from the current node's opponent
 * faction and hero id under the fixed AI player id.
 */
using BravoNor.Application;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Game {
    public class InitializeOpponentDataCommand : HeroesCommand {
        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public CurrentNodeConfigGrabber CurrentNodeGraboid { private get; set; }

        public override void Execute() {
            if (MatchType.IsPvp()) {
                GameConfig.OpponentSelectionData = PvpModel.OpponentSelectionData;
            }
            else {
                GameConfig.OpponentSelectionData = CreateAiSelectionData(CurrentNodeGraboid);
            }
        }

        /// <summary>
        /// Being static, this needs only the grabber passed in, and it reads the current node
        /// config again on each call.
        /// </summary>
        public static PlayerSelectionData CreateAiSelectionData(CurrentNodeConfigGrabber currentNodeGraboid) {
            var currentNodeConfig = currentNodeGraboid.GrabCurrentConfig();
            var aiPlayerSelectionData = new PlayerSelectionData {
                Faction = currentNodeConfig.OpponentConfig.Parameters.Faction,
                HeroId = currentNodeConfig.OpponentConfig.HeroId,
                PlayerId = "AI_PLAYER_ID"
            };

            return aiPlayerSelectionData;
        }
    }
}
