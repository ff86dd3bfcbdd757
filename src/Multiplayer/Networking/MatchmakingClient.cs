/*
 * Control runs RequestTicket, then HandleTicket, then HandleStatus. After that, PvpMessagePoller
 * fetches the ticket URL and passes each body to HandleStatus. PvpModel.IsCurrentlyMatchmaking is
 * the shared flag: it is set when a search starts, and it is cleared by a match, an error or a
 * cancel. Once it is cleared, late ticket answers and errors are dropped. Each request goes out
 * through Send, which adds the auth and version headers first.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Config;
using BravoNor.PVP;
using Newtonsoft.Json;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Matchmaking through the multiplayer server: a search or a challenge gets a ticket, which is
    /// polled until the server has matched it; the opponent found goes into PvpModel. A cancel
    /// stops the polls and gives the ticket up.
    /// </summary>
    public class MatchmakingClient : IMatchmakingClient, IChallengeMatchmakingClient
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
        public GameErrorMessageFactory GameErrorMessageFactory { private get; set; }

        [Inject]
        public MatchmakingCompleteSignal MatchmakingCompleteSignal { private get; set; }

        [Inject]
        public MatchmakingErrorSignal MatchmakingErrorSignal { private get; set; }

        public void FindMatchAsync()
        {
            // A search sends no opponent id, while the challenge below sends one. The server
            // answers both with the same status shape.
            RequestTicket("v1/matchmaking/find", null);
        }

        public void CreateChallengeAsync(string opponentPlayerId)
        {
            RequestTicket("v1/matchmaking/challenge", opponentPlayerId);
        }

        public void CancelMatchmaking()
        {
            // Polls are stopped and the flag cleared before the ticket is given up, so an answer
            // still in flight is ignored by HandleTicket and HandleError.
            Poller.CancelExistingPollRequests();
            PvpModel.IsCurrentlyMatchmaking = false;
            if (PvpModel.MatchmakingTicket != null)
            {
                // The cancel request's answer and any error are ignored, and the ticket stays in
                // PvpModel.
                Send(WebRequestFactory.CreateStringPostRequest(GetTicketUrl() + "/cancel", () => { }, error => { }));
            }
        }

        private void RequestTicket(string path, string opponentPlayerId)
        {
            // The flag is set before sending so that HandleTicket accepts the answer. A cancel in
            // between clears the flag and the answer is then dropped.
            PvpModel.IsCurrentlyMatchmaking = true;
            var body = new MatchmakingRequestDto
            {
                PlayerSelectionData = PvpModel.PlayerSelectionData,
                Mode = PvpModel.Mode.ToString(),
                OpponentPlayerId = opponentPlayerId
            };
            Send(WebRequestFactory.CreateSerializedJsonPostRequest<MatchmakingRequestDto, MatchmakingStatusDto>(
                MultiplayerUrlFactory.GetUrl(path), body, HandleTicket, HandleError));
        }

        private void HandleTicket(MatchmakingStatusDto status)
        {
            if (!PvpModel.IsCurrentlyMatchmaking)
            {
                return;
            }
            // The ticket is stored before the status is checked, since the poll URL and the cancel
            // URL are both built from it.
            PvpModel.MatchmakingTicket = status.Ticket;
            // A ticket can come back already matched, and in that case no polling starts.
            if (!HandleStatus(status))
            {
                // Each polled body is parsed and checked, and the bool tells the poller whether
                // the match has been made.
                Poller.Poll(GetTicketUrl(), body => HandleStatus(JsonConvert.DeserializeObject<MatchmakingStatusDto>(body)), HandleError);
            }
        }

        private bool HandleStatus(MatchmakingStatusDto status)
        {
            if (status.Status != MatchmakingStatusDto.MATCHED)
            {
                return false;
            }
            // Clearing the flag first makes any later error or ticket answer for this search a
            // no-op.
            PvpModel.IsCurrentlyMatchmaking = false;
            PvpModel.OpponentPlayerId = status.OpponentPlayerId;
            PvpModel.OpponentSelectionData = status.OpponentSelectionData;
            MatchmakingCompleteSignal.Dispatch();
            return true;
        }

        /// <summary>
        /// No answer at all is a network failure; an answer with an error is the server's.
        /// </summary>
        private void HandleError(ServerErrorResponseDto error)
        {
            // Errors after a match, a cancel or an earlier error are dropped, so the error signal
            // fires at most once per search.
            if (!PvpModel.IsCurrentlyMatchmaking)
            {
                return;
            }
            PvpModel.IsCurrentlyMatchmaking = false;
            // Example: a request that got no answer carries StatusCode 0 and maps to
            // MatchmakingNetworkFailure, while a 500 maps to MatchmakingServerFailure.
            var gameError = new GameError
            {
                ErrorCode = error.StatusCode == 0 ? GameErrorCode.MatchmakingNetworkFailure : GameErrorCode.MatchmakingServerFailure
            };
            MatchmakingErrorSignal.Dispatch(GameErrorMessageFactory.GetMessage(gameError));
        }

        private string GetTicketUrl()
        {
            // The ticket is a path segment, so ticket "abc" gives the base URL plus
            // "/v1/matchmaking/abc".
            return MultiplayerUrlFactory.GetUrl("v1/matchmaking/" + PvpModel.MatchmakingTicket);
        }

        private void Send(WebRequest request)
        {
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }
    }
}
