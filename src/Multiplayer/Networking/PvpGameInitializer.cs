/*
 * Posts the player's selection to the join URL of the game named by the matchmaking ticket. If
 * that first status is not ready, it polls the game URL and checks each status until one reads
 * ready. IsInitializing gates the first answer and every error. A cancel, a success or a failure
 * clears it, and CancelInit also stops the polls.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Config;
using BravoNor.PVP;
using Newtonsoft.Json;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Joins the game matchmaking found on the multiplayer server and waits until both players are
    /// in it; answers with PvpGameInitSuccessSignal or PvpGameInitFailureSignal.
    /// </summary>
    public class PvpGameInitializer
    {
        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public MultiplayerUrlFactory MultiplayerUrlFactory { private get; set; }

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        [Inject]
        public PvpMessagePoller Poller { private get; set; }

        [Inject]
        public PvpGameInitSuccessSignal PvpGameInitSuccessSignal { private get; set; }

        [Inject]
        public PvpGameInitFailureSignal PvpGameInitFailureSignal { private get; set; }

        private bool IsInitializing;

        /// <summary>
        /// This is virtual, as is CancelInit, so a subclass can replace the flow.
        /// </summary>
        public virtual void InitializeGame()
        {
            // The flag is set before the request so that its answer is accepted.
            IsInitializing = true;
            // The game URL uses PvpModel.MatchmakingTicket, so a ticket must already be stored
            // when this runs.
            var request = WebRequestFactory.CreateSerializedJsonPostRequest<PlayerSelectionData, PvpGameStatusDto>(
                GetGameUrl() + "/join", PvpModel.PlayerSelectionData, HandleStatus, HandleError);
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        public virtual void CancelInit()
        {
            IsInitializing = false;
            Poller.CancelExistingPollRequests();
        }

        private void HandleStatus(PvpGameStatusDto status)
        {
            // A canceled init skips the check entirely. A ready first answer dispatches success
            // inside IsReady, and then no polling starts.
            if (IsInitializing && !IsReady(status))
            {
                // Each polled body is parsed and checked, and the bool tells the poller whether
                // the game is ready.
                Poller.Poll(GetGameUrl(), body => IsReady(JsonConvert.DeserializeObject<PvpGameStatusDto>(body)), HandleError);
            }
        }

        private bool IsReady(PvpGameStatusDto status)
        {
            if (status.Status != PvpGameStatusDto.READY)
            {
                return false;
            }
            // The flag is cleared before the success dispatch, so errors that arrive afterwards
            // are ignored.
            IsInitializing = false;
            PvpGameInitSuccessSignal.Dispatch();
            return true;
        }

        private void HandleError(ServerErrorResponseDto error)
        {
            if (!IsInitializing)
            {
                return;
            }
            IsInitializing = false;
            // Status code 0 means no answer reached the client and gives GameInitNetworkFailure.
            // Any other code gives GameInitServerFailure.
            PvpGameInitFailureSignal.Dispatch(new GameError
            {
                ErrorCode = error.StatusCode == 0 ? GameErrorCode.GameInitNetworkFailure : GameErrorCode.GameInitServerFailure
            });
        }

        private string GetGameUrl()
        {
            // The game id is the matchmaking ticket, placed under v1/games rather than
            // v1/matchmaking.
            return MultiplayerUrlFactory.GetUrl("v1/games/" + PvpModel.MatchmakingTicket);
        }
    }
}
