/*
 * Builds the GameOverCoordinationRequest from the match: the result, the player's faction, whether
 * it was PvE, and whether it was an FTUE game. Rewards are generated from the finished request and
 * persisted before the flow starts.
 */
using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Game;
using BravoNor.Progression;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Once a match is over: describes it for the game over flow, works out and gives its rewards,
    /// and starts the flow.
    /// </summary>
    public class StartGameOverFlowCommand : HeroesCommand
    {
        [Inject]
        public bool LocalPlayerWon { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public NodeDataService NodeDataService { private get; set; }

        [Inject]
        public GameOverRewardsGenerator RewardsGenerator { private get; set; }

        [Inject]
        public GameOverRewardsPersister RewardsPersister { private get; set; }

        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            // An FTUE game is a PvE match played while the player is still in the FTUE
            // progression.
            var request = new GameOverCoordinationRequest
            {
                WonGame = LocalPlayerWon,
                PlayedAs = GameConfig.PlayerSelectionData.Faction,
                WasPveGame = !MatchType.IsPvp(),
                WasFtueGame = !MatchType.IsPvp() && ProgressionUtility.InFtueProgression()
            };
            if (request.WasPveGame)
            {
                // Only PvE matches have a node, so NodeConfig stays unset for PvP. The node is
                // filled in before the rewards are generated from the request.
                request.NodeConfig = NodeDataService.GetNode(GameConfig.ProgressionNode.NodeId);
            }
            request.GameRewards = RewardsGenerator.GenerateRewards(request);
            RewardsPersister.Persist(request);
            // The flag is cleared before StartGameOverFlow, so the match already counts as over
            // while the flow runs.
            GameConfig.IsGameInProgress = false;
            GameOverFlowCoordinator.StartGameOverFlow(request);
        }
    }
}
