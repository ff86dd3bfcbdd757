/*
 * Defines the payloads for a craft request and the command that sends it to the server.
 * CraftBroker dispatches CraftCardSignal with a CraftCardRequest, and the bound CraftCardCommand
 * runs. When the network status is not online, the command reports failure at once. Otherwise it
 * calls Retain and posts the card id and card count to a buy or sell endpoint, chosen by the sign
 * of amount. On success it updates local sparks and cards, sends a crafting event, reports
 * success, advances crafting quests and queues quest popups. Each response handler ends with
 * Release.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Inventory;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Quests;
using strange.extensions.signal.impl;
using WebRequest = BravoNor.Multiplayer.Networking.WebRequest;

namespace BravoNor.Crafting
{
    [ExcludeFromCodeCoverage]
    public class CraftCardDto
    {
        public int cardId;
        /// <summary>
        /// A signed net change: positive means buy and negative means sell. The command flips a
        /// negative value positive before sending it.
        /// </summary>
        public int amount = 1;
    }

    public class CraftCardRequest
    {
        public CraftCardDto Dto = new CraftCardDto();
        /// <summary>
        /// The default is a no-op, so the command can invoke the callback without a null check.
        /// </summary>
        public Action<bool> OnCompletionArgIsSuccess = b => { };
    }

    [ExcludeFromCodeCoverage]
    public class CraftCardResponseDto
    {
        /// <summary>
        /// The server reports sparks gained and sparks spent separately. Both are applied to the
        /// local balance, and their difference becomes the event's spark delta.
        /// </summary>
        public int sparksGained;
        public int sparksSpent;
    }

    public class CraftCardSignal : Signal<CraftCardRequest>
    {
    }

    public class CraftCardCommand : TimedCommand
    {
        /// <summary>
        /// Carries both buy and sell requests. The direction comes only from the sign of
        /// Dto.amount.
        /// </summary>
        [Inject] public CraftCardRequest SellRequest { private get; set; }
        [Inject] public NimbleNetwork NimbleNetworkWrapper { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public AddCardsToLocalPlayerInventoryWithoutSettingDeltaSignal AddCardsSignal { private get; set; }
        [Inject] public WebRequestProcessor WebRequestProcessor { private get; set; }
        [Inject] public ServerEnvironment ServerEnvironment { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }
        [Inject] public WebRequestFactory WebRequestFactory { private get; set; }
        [Inject] public ProgressCraftingQuestSignal ProgressCraftingQuestSignal { private get; set; }
        [Inject] public TurnInPendingQuestsSignal TurnInPendingQuestsSignal { private get; set; }
        [Inject] public SendCopernicusCraftingEventSignal SendCopernicusCraftingEventSignal { private get; set; }
        [Inject] public ShowQuestPopupsFromQueueSignal ShowQuestPopupsFromQueueSignal { private get; set; }
        [Inject] public QueueQuestPopupsFromCondensedQuestRecordHistorySignal QueueQuestPopupsFromCondensedQuestRecordHistorySignal { private get; set; }
        [Inject] public ClearQuestRecordHistorySignal ClearQuestRecordHistorySignal { private get; set; }
        [Inject] public QuestPopupQueue QuestPopupQueue { private get; set; }

        /// <summary>
        /// Maps the card id to its signed change, captured before the sign flip. This keeps the
        /// direction for the inventory update and for the quest transaction type.
        /// </summary>
        private readonly Dictionary<int, int> LocalCardDeltaToApplyOnSuccess = new Dictionary<int, int>();
        private CraftingEvent CopernicusCraftingEvent;

        protected override void OnExecute()
        {
            ChannelLogger.LogDebug("INV", "[CraftCardCommand] Execute");

            // When offline, the command reports failure without calling Retain, so it finishes
            // immediately and the broker keeps its transaction.
            if ((NimbleBridge_Network.NimbleBridge_Network_Status)NimbleNetworkWrapper.GetNetworkStatus() != NimbleBridge_Network.NimbleBridge_Network_Status.Online)
            {
                ChannelLogger.LogDebug("INV", "[CraftCardCommand] Offline");
                SellRequest.OnCompletionArgIsSuccess(false);
                return;
            }

            // Keeps the command alive until a web request callback runs. Both HandleSuccess and
            // HandleFailure call Release.
            Retain();

            var dto = SellRequest.Dto;
            // Recorded before the flip below. For example, selling two copies stores -2 here.
            LocalCardDeltaToApplyOnSuccess.Add(SellRequest.Dto.cardId, dto.amount);

            string url;
            if (dto.amount < 0)
            {
                //SELL CARD
                url = GenerateSellUrl();
                // The server receives a positive count, and the endpoint carries the direction.
                // For example, -2 is sent as 2 to craftSell. This changes the request's own Dto
                // object in place.
                dto.amount *= -1;
            }
            else
            {
                url = GenerateBuyUrl();
            }
            // CardDelta holds the unsigned count, since the sign was already flipped. The spark
            // fields are filled in only on success.
            CopernicusCraftingEvent = new CraftingEvent
            {
                Source = CraftingSource.Card,
                Type = dto.cardId.ToString(),
                CardDelta = dto.amount
            };

            // On completion the request calls HandleSuccess with the parsed response, or
            // HandleFailure with the server error.
            var webRequest = WebRequestFactory.CreateSerializedJsonPostRequest<CraftCardDto, CraftCardResponseDto>(url, dto, HandleSuccess, HandleFailure);            
            WebRequestFactory.AddAuthTokenHeaders(webRequest);
            WebRequestFactory.AddVersionsHeaders(webRequest);
            WebRequestProcessor.Process(webRequest);
        }

        private string GenerateSellUrl()
        {
            return $"{ServerEnvironment.GetBaseCraftingUrl()}v1/craftSell";
        }

        private string GenerateBuyUrl()
        {
            return $"{ServerEnvironment.GetBaseCraftingUrl()}v1/craftBuy";
        }

        /// <summary>
        /// A failure changes no local sparks or cards. It only reports false to the broker and ends
        /// the command.
        /// </summary>
        private void HandleFailure(ServerErrorResponseDto serverErrorResponseDto)
        {
            ChannelLogger.LogDebug("INV", $"[CraftCardCommand] HandleFailure: {serverErrorResponseDto}");
            SellRequest.OnCompletionArgIsSuccess(false);
            Release();
        }

        private void HandleSuccess(CraftCardResponseDto fromServer)
        {
            ChannelLogger.LogDebug("INV", "[CraftCardCommand] HandleSuccess done");

            // Clears quest record history and the popup queue before quest progress is dispatched,
            // so the popups queued further down come from records added during this handler.
            ClearQuestRecordHistorySignal.Dispatch();
            QuestPopupQueue.Clear();

            // Sparks are applied before the crafting event is sent, so the event's balance
            // includes this craft. For example, 100 sparks plus 50 gained leaves 150.
            PlayerInventoryHolder.GetLocalPlayerInventory().Sparks += fromServer.sparksGained;
            PlayerInventoryHolder.GetLocalPlayerInventory().Sparks -= fromServer.sparksSpent;
            SendCopernicusCraftingEvent(fromServer);

            // The signed map is passed on, so a sell lowers the owned count and a buy raises it.
            AddCardsSignal.Dispatch(LocalCardDeltaToApplyOnSuccess);
            // Success is reported before the quest work, so the broker clears its transaction and
            // commit flag at this point.
            SellRequest.OnCompletionArgIsSuccess(true);

            foreach (var card in LocalCardDeltaToApplyOnSuccess)
            {
                // Amount is always positive, while the sign of the stored change picks Buy or
                // Sell.
                var craftingData = new CraftingData
                {
                    CardGuid = card.Key,
                    Amount = Math.Abs(card.Value),
                    TransactionType = (card.Value > 0) ? CraftTransactionType.Buy : CraftTransactionType.Sell,
                };
                ProgressCraftingQuestSignal.Dispatch(craftingData);
            }

            QueueQuestPopupsFromCondensedQuestRecordHistorySignal.Dispatch(new QueuePopupsFromRecordHistoryParams
            {
                QueueHeroQuests = true,
                QueueNonHeroQuests = true
            });

            ClearQuestRecordHistorySignal.Dispatch();
            // Passes the turn-in dispatch as the popup signal's callback argument instead of
            // invoking it here.
            ShowQuestPopupsFromQueueSignal.Dispatch(TurnInPendingQuestsSignal.Dispatch);

            Release();
        }

        private void SendCopernicusCraftingEvent(CraftCardResponseDto craftCardResponseDtoFromServer)
        {
            // The net change in sparks. For example, 0 gained and 100 spent gives -100.
            var sparkDelta = craftCardResponseDtoFromServer.sparksGained - craftCardResponseDtoFromServer.sparksSpent;
            CopernicusCraftingEvent.SparkDelta = sparkDelta;
            CopernicusCraftingEvent.SparkBalanceAfterEvent = PlayerInventoryHolder.GetLocalPlayerInventory().Sparks;
            SendCopernicusCraftingEventSignal.Dispatch(CopernicusCraftingEvent);
        }
    }

}
