/*
 * Reports a PvP server error response as one ErrorLogging row. The row is built from the injected
 * error DTO and the current matchmaking ticket, then sent through the data merger with the PvP
 * sampling key provider.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusPvpRetryCommand : HeroesCommand
    {
        private const string RESPONSE_CODE_KEY = "ResponseCode";
        private const string URL_KEY = "URL";
        /// <summary>
        /// The row's MatchID column is filled from PvpModel.MatchmakingTicket.
        /// </summary>
        private const string GAMEID_KEY = "MatchID";
        private const string ERROR_DETAIL_KEY = "ErrorDetail";
        private const string METRICS_TABLE = "ErrorLogging";
        private const string ERROR_CODE_KEY = "ErrorCode";
        private const string ERROR_DEBUG_KEY = "ErrorDebug";

        [Inject]
        public CopernicusDataMergerAndSender CopernicusDataMergerAndSender { private get; set; }

        [Inject]
        public ServerErrorResponseDto ServerErrorDto { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public PvpSamplingKeyProvider SamplingKeyProvider{ private get; set; }

        public override void Execute()
        {
            // This payload starts empty rather than from the client's base payload, and the error
            // code is sent as a string.
            Hashtable pvpRetryPayload = new Hashtable {
                { RESPONSE_CODE_KEY, ServerErrorDto.StatusCode },
                { URL_KEY, ServerErrorDto.RequestedUrl },
                { GAMEID_KEY, PvpModel.MatchmakingTicket },
                { ERROR_DETAIL_KEY, ServerErrorDto.ErrorDetail },
                { ERROR_DEBUG_KEY, ServerErrorDto.ErrorDebug },
                { ERROR_CODE_KEY, ServerErrorDto.ErrorCode.ToString() }
            };

            CopernicusDataMergerAndSender.Send(METRICS_TABLE, pvpRetryPayload, SamplingKeyProvider);
        }
    }
}
