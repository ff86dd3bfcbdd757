/*
 * Records the match's result, then calls OnComplete. A PvE match records progression, tags
 * counters, saves the user, updates the rating and finishes at once. A PvP match tags the PvP
 * counter, updates the rating and persists any rank-up or tier-up rewards. If it is ranked, it
 * posts the PvP data and finishes from the response callback. GameOverFlowCoordinator starts
 * listening before the post and stops just before the result signal goes out.
 */
using System;
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Progression;
using BravoNor.PVP;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Records the finished match: the battle's result and the game counters for PvE, the rating
    /// update, the rank and tier rewards it earned; a ranked match then reports the new standing to
    /// the server, which the star rewards step waits for. The action runs once all is done.
    /// </summary>
    public class RunPostGameServerInteractionsCommand : HeroesCommand
    {
        [Inject]
        public Action OnComplete { private get; set; }

        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public PvEProgressTracker PvEProgressTracker { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public UpdateEloSignal UpdateEloSignal { private get; set; }

        [Inject]
        public PvpRewardsService PvpRewardsService { private get; set; }

        [Inject]
        public GameOverRewardsPersisterImpl RewardsPersister { private get; set; }

        [Inject]
        public PvpDataService PvpDataService { private get; set; }

        [Inject]
        public WinGameWebResponseReceivedSignal WinGameWebResponseReceivedSignal { private get; set; }

        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        public override void Execute()
        {
            // Retain keeps the command alive past Execute for the asynchronous ranked path. Every
            // branch must end in Finish, or the command is never released.
            Retain();
            GameOverCoordinationRequest request = GameOverFlowCoordinator.GetRequest();
            if (request.WasPveGame)
            {
                RecordPveResult(request.WonGame);
            }
            else
            {
                UserService.Tag(UserTag.TotalPvpGames);
            }
            // The single save comes after either branch, so it keeps the tags added above,
            // including those from RecordPveResult.
            UserService.Save();

            // The rating update is dispatched for PvE and PvP alike, before the PvE early exit.
            UpdateEloSignal.Dispatch(request.WonGame ? MatchResult.Win : MatchResult.Loss);
            if (request.WasPveGame)
            {
                Finish();
                return;
            }
            // Either reward set may be null when the match earned no rank-up or tier-up;
            // PersistIfEarned skips a null set.
            PersistIfEarned(PvpRewardsService.RankUpRewards);
            PersistIfEarned(PvpRewardsService.TierUpRewards);
            // Only ranked matches sync with the server; other PvP modes finish without waiting.
            if (PvpModel.Mode == PvpMode.Ranked)
            {
                ReportRankedStanding();
            }
            else
            {
                Finish();
            }
        }

        private void RecordPveResult(bool won)
        {
            // The config's progression node identifies the campaign node that was played. The win
            // or loss is recorded against its progression id and node index.
            ProgressionNode node = GameConfig.ProgressionNode;
            if (won)
            {
                PvEProgressTracker.RecordWin(node.ProgressionId, node.NodeIndex);
                UserService.Tag(UserTag.PvEWonCampaignGames);
            }
            else
            {
                PvEProgressTracker.RecordLoss(node.ProgressionId, node.NodeIndex);
            }
            PvEProgressTracker.Save();
            UserService.Tag(UserTag.CompletedCampaignGames);
        }

        private void PersistIfEarned(Rewards rewards)
        {
            if (rewards != null)
            {
                RewardsPersister.PersistRewards(rewards);
            }
        }

        private void ReportRankedStanding()
        {
            // Listening starts before Process is called, so the coordinator is already listening
            // whenever the callback fires.
            GameOverFlowCoordinator.StartListeningForWinGameWebRequest();
            // Posts the current PvP data to the persistence base URL plus v1/pvp/sync. Success and
            // error both lead to HandleRankedStandingReported, differing only in the flag, so the
            // command finishes either way. The response body is not used.
            var request = WebRequestFactory.CreateSerializedJsonPostRequest<PvpData, PvpData>(
                ServerEnvironment.GetBasePersistenceUrl() + "v1/pvp/sync", PvpDataService.GetPvpData(),
                standing => HandleRankedStandingReported(true), error => HandleRankedStandingReported(false));
            // The auth token and version headers are added before Process sends the request.
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        /// <summary>
        /// The flow stops waiting before it is told, so a report that comes before the star
        /// rewards step lets that step go on at once.
        /// </summary>
        private void HandleRankedStandingReported(bool succeeded)
        {
            GameOverFlowCoordinator.StopListeningForWinGameWebRequest();
            WinGameWebResponseReceivedSignal.Dispatch(succeeded);
            Finish();
        }

        private void Finish()
        {
            // OnComplete runs before Release, while the command is still retained.
            OnComplete();
            Release();
        }
    }
}
