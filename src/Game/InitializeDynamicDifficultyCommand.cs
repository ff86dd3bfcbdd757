/*
 * Builds the AI opponent's selection data from the current node's opponent faction and stores it
 * in the game config. Unless the node disables dynamic difficulty, it also looks up a difficulty
 * config for the user's daily defeat count. That config is registered under the opponent data's
 * player id, so the difficulty is keyed to the same id the opponent carries.
 */
using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Identity;

namespace BravoNor.Game {
    public class InitializeDynamicDifficultyCommand : TimedCommand {
        [Inject]
        public GameConfig GameConfig { private get; set; }
        
        [Inject]
        public CurrentNodeConfigGrabber Graboid { private get; set; }
        
        [Inject]
        public UserService UserService { private get; set; }
        
        [Inject]
        public DynamicDifficultyDataService DynamicDifficultyDataService { private get; set; }
        
        [Inject]
        public DynamicDifficultyConfigMap DynamicDifficultyConfigMap { private get; set; }

        protected override void OnExecute() {
            var node = Graboid.GrabCurrentConfig();
            var opponentData = CreateAiSelectionData(node.OpponentConfig.Parameters.Faction);
            if(!node.DisableDynamicDifficulty) SetupDynamicDifficulty(opponentData);
            GameConfig.OpponentSelectionData = opponentData;
        }

        private AiPlayerSelectionData CreateAiSelectionData(FactionType faction) {
            return new AiPlayerSelectionData() {
                PlayerId = "AI_PLAYER_ID",
                Faction = faction
            };
        }

        private void SetupDynamicDifficulty(PlayerSelectionData opponentData) {
            // If the user isn't loaded, no difficulty config is registered, and the opponent data
            // is still stored in the game config afterwards.
            if (UserService.IsUserLoaded()) {
                int dailyDefeats = UserService.GetTagValue(UserTag.DailyDefeats);
                var configForPlayer = DynamicDifficultyDataService.GetDifficultyConfig(dailyDefeats);
                DynamicDifficultyConfigMap.SetConfigForPlayer(opponentData.PlayerId, configForPlayer);
            }
        }
    }
}
