/*
 * Asks the server to commit a cash or gem purchase and turns the reply into a
 * PurchaseFulfillmentServiceResults for the caller. Both request methods build a JSON POST to the
 * persistence base URL plus a fixed path, add auth and version headers, and hand it to
 * WebRequestProcessor. An error reply goes through MapFailure, which maps known server error codes
 * to results. A success reply first broadcasts the purchase history it carries and then passes the
 * server's success code to the callback.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.NetworkRequest;
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine.Utilities;

namespace BravoNor.Purchasing
{
    public class ServerPurchaseFulfillmentService :
        PurchaseWithCashFulfillmentService,
        PurchaseWithGemsFulfillmentService
    {
        /// <summary>
        /// Each path is appended directly to GetBasePersistenceUrl, with no separator added between
        /// them.
        /// </summary>
        private const string CASH_PATH = "v1/inventory/commitCashPurchase";
        private const string GEM_PATH = "v1/inventory/commitGemsPurchase";

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }
        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }
        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }
        [Inject]
        public PurchaseHistoryResultsReceivedSignal PurchaseHistoryResultsReceivedSignal { private get; set; }
        [Inject]
        public NimbleNetwork NimbleNetwork { private get; set; }

        public void RequestPurchaseWithCashFulfillment(PurchaseReceipt receipt, Action<PurchaseFulfillmentServiceResults> onCompletion)
        {
            ChannelLogger.LogDebug(LogChannels.MTX, "[ServerPurchaseFulfillmentService] RequestCashPurchaseFulfillment");

            // The failure lambda captures the receipt's PlatformSku so that an unmapped error can
            // be logged against the SKU being bought.
            Action<ServerErrorResponseDto> onError = (serverErrorResponseDto) => { MapFailure(receipt.PlatformSku, serverErrorResponseDto, onCompletion); };
            Action<PurchaseSuccessResultDto> onSuccess = (successResult) => { OnSuccess(onCompletion, successResult); };
            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest(ServerEnvironment.GetBasePersistenceUrl() + CASH_PATH, receipt, onSuccess, onError);
            // Headers are added after the request is created and before Process hands it off.
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        public void RequestPurchaseWithGemFulfillment(CommitGemsPurchaseRequestDto requestDto, Action<PurchaseFulfillmentServiceResults> onCompletion)
        {
            ChannelLogger.LogDebug(LogChannels.MTX, "[ServerPurchaseFulfillmentService] RequestGemPurchaseFulfillment");
            // Follows the same flow as the cash path, but the gem DTO is the request body and its
            // Sku is used for error logging.
            Action<ServerErrorResponseDto> onError = (serverErrorResponseDto) => { MapFailure(requestDto.Sku, serverErrorResponseDto, onCompletion); };
            Action<PurchaseSuccessResultDto> onSuccess = (successResult) => { OnSuccess(onCompletion, successResult); };
            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest(ServerEnvironment.GetBasePersistenceUrl() + GEM_PATH, requestDto, onSuccess, onError);
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        private void MapFailure(string sku, ServerErrorResponseDto responseDto, Action<PurchaseFulfillmentServiceResults> onCompletion)
        {
            ChannelLogger.LogDebug(LogChannels.MTX, "[ServerPurchaseFulfillmentService] Error: " + responseDto);
            // Three codes map to their own results; for example, INSUFFICIENT_FUNDS becomes
            // InsufficientFunds. Any other code is logged with the network status and reported as
            // a generic Error.
            switch (responseDto.ErrorCode)
            {
                case ServerErrorResponseDto.ErrorCodes.PURCHASING_ALREADY_GRANTED:
                    onCompletion.Invoke(PurchaseFulfillmentServiceResults.PurchasingAlreadyGranted);
                    break;
                case ServerErrorResponseDto.ErrorCodes.READ_VERIFY:
                    onCompletion.Invoke(PurchaseFulfillmentServiceResults.RvsFail);
                    break;
                case ServerErrorResponseDto.ErrorCodes.INSUFFICIENT_FUNDS:
                    onCompletion.Invoke(PurchaseFulfillmentServiceResults.InsufficientFunds);
                    break;
                default:
                    LogFulfillmentError(sku, responseDto);
                    onCompletion.Invoke(PurchaseFulfillmentServiceResults.Error);
                    break;
            }
        }

        private void LogFulfillmentError(string sku, ServerErrorResponseDto responseDto)
        {
            // Records the network status alongside the SKU and the server reply as context for the
            // unmapped failure.
            var status = NimbleNetwork.GetNetworkStatus();
            ChannelLogger.LogError(LogChannels.MTX, string.Format("Purchase fullfilment error for sku:{0}, networkStatus:{1}, serverResponse:{2}", sku, status, responseDto));
        }

        private void OnSuccess(Action<PurchaseFulfillmentServiceResults> onCompletion, PurchaseSuccessResultDto successResult)
        {
            ChannelLogger.LogDebug(LogChannels.MTX, "[ServerPurchaseFulfillmentService] OnSuccess: " + successResult);
            // The history summary is dispatched before onCompletion, so listeners to
            // PurchaseHistoryResultsReceivedSignal receive the new counts and spend totals before
            // the caller's handler runs.
            PurchaseHistoryResultsReceivedSignal.Dispatch(new PurchaseHistorySummary()
            {
                ProductPurchaseCounts = successResult.ProductPurchaseCounts,
                LifetimeCashSpend = successResult.LifetimeCashSpend,
                LastCashPurchase = successResult.LastCashPurchase
            });
            // The result is the server's SuccessCode rather than a fixed success value, so the
            // server decides which result the caller sees.
            onCompletion.Invoke(successResult.SuccessCode);
        }
    }

    /// <summary>
    /// Success payload shared by both commit endpoints; OnSuccess copies its fields into the
    /// PurchaseHistorySummary and takes the caller's result from it.
    /// </summary>
    public class PurchaseSuccessResultDto
    {
        /// <summary>
        /// Starts as an empty dictionary rather than null, so ToString and the history summary
        /// always have a dictionary to work with.
        /// </summary>
        public Dictionary<string, int> ProductPurchaseCounts = new Dictionary<string, int> ();
        public PurchaseFulfillmentServiceResults SuccessCode;
        public long LifetimeCashSpend;
        public long LastCashPurchase;

        public override string ToString()
        {
            return string.Format(
                "SuccessCode: '{0}', ProductPurchaseCounts: {1}, LifetimeCashSpend: {2}, LastCashPurchase: {3}",
                SuccessCode,
                DictionaryUtilities.DictionaryToString(ProductPurchaseCounts),
                LifetimeCashSpend,
                LastCashPurchase);
        }
    }
}
