/*
 * Starts the match through the game initializer service and sets up both players once the service
 * answers. The command retains itself, subscribes to the service's success and failure events, and
 * requests initialization with both players' selection data and the progression node id. Either
 * handler unsubscribes both events, sets the game state to Running or Error, and releases the
 * command. On success, the player whose id matches the local selection id becomes the local player
 * with the configured AI flag; every other player becomes the opponent with AI behavior.
 */
using BravoNor.Application;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Quests;

namespace BravoNor.Game {
    public class InitializeGameStateCommand : TimedCommand {
        PlayerBehaviorBinder PlayerBehaviorBinder;

        private NodeConfig CachedNodeConfig;

        [Inject]
        public GameInitializerService GameInitializer { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public CurrentNodeConfigGrabber Graboid { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }
        
        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

        protected override void OnExecute() {
            // Retain keeps the command from finishing when OnExecute returns. Both handlers call
            // Release once the service has answered.
            Retain();
            PlayerBehaviorBinder = new PlayerBehaviorBinder(this.injectionBinder);

            GameInitializer.OnSuccess += HandleServiceSuccess;
            GameInitializer.OnFailure += HandleServiceFailure;

            // The node config is cached here because the success handler runs later and needs the
            // same node for both players' factions.
            CachedNodeConfig = Graboid.GrabCurrentConfig();
            
            // Mulligan permission is written onto the local player's selection data before that
            // data is passed to the service.
            GameConfig.PlayerSelectionData.CanMulligan = FeatureUnlockUtils.IsMulliganUnlocked(); 

            GameInitializer.InitializeGame(GameConfig.PlayerSelectionData, GameConfig.OpponentSelectionData,
                GameConfig.ProgressionNode.NodeId);
        }

        private void HandleServiceSuccess(GameInitializationData gameData) {
            // Handlers are removed first so that a later event from the same service cannot reach
            // this command again.
            RemoveServiceHandlers();
            SetupPlayers(gameData);
            GameModel.GameState = GameState.Running;
            Release();
        }

        private void HandleServiceFailure() {
            RemoveServiceHandlers();
            GameModel.GameState = GameState.Error;
            Release();
        }

        private void RemoveServiceHandlers() {
            GameInitializer.OnSuccess -= HandleServiceSuccess;
            GameInitializer.OnFailure -= HandleServiceFailure;
        }

        private void SetupPlayers(GameInitializationData gameData) {
            foreach (PlayerIdData playerIdData in gameData.PlayerIds) {
                SetupPlayer(playerIdData, CachedNodeConfig);
            }
        }

        private void SetupPlayer(PlayerIdData playerIdData, NodeConfig node) {
            if (playerIdData.PlayerId == GameConfig.PlayerSelectionData.PlayerId) {
                SetupLocalPlayer(node, playerIdData);
            }
            else {
                SetupOpponentPlayer(node, playerIdData);
            }
        }

        private void SetupLocalPlayer(NodeConfig node, PlayerIdData playerIdData) {
            GameModel.LocalPlayerId = playerIdData.EntityId;
            PlayerBehaviorBinder.SetPlayerBehavior(node.PlayerConfig.Parameters.Faction,
                GameConfig.LocalPlayerIsAI, GameModel.LocalPlayerId);
        }

        private void SetupOpponentPlayer(NodeConfig node, PlayerIdData playerIdData) {
            GameModel.OpponentPlayerId = playerIdData.EntityId;
            PlayerBehaviorBinder.SetPlayerBehavior(node.OpponentConfig.Parameters.Faction,
                true, GameModel.OpponentPlayerId);
        }
    }
}
