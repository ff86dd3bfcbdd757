/*
 * Runs quest server requests and local redemptions through one FIFO queue so that only one is in
 * flight at a time. Each request's callbacks call TriggerNextRequest to start the next one. When a
 * queue that included a redemption drains, it forces a sync of inventory and user data and
 * dispatches QuestRedemptionCompletedSignal. Failed server redemptions are retried after a delay,
 * keyed by quest id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Utilities;
using strange.extensions.injector.api;
using UnityEngine;

using static BravoNor.Utilities.DictionaryExtensions;

namespace BravoNor.Quests
{
    public class QuestWebRedeemer
    {
        /// <summary>
        /// string.Format fills {0} with the quest id.
        /// </summary>
        public const string REDEEM_QUEST_ENDPOINT = "v1/quest/{0}/complete";
        public const string GET_ACTIVE_QUESTS_ENDPOINT = "v1/getActiveQuests";

        [Inject] public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject] public WebRequestProcessor RequestProcessor { private get; set; }

        [Inject] public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        [Inject] public IRoutineRunner RoutineRunner { private get; set; }

        [Inject] public ISyncCoordinator ServerSyncCoordinator { private get; set; }

        [Inject] public QuestRedemptionCompletedSignal QuestRedemptionCompletedSignal { private get; set; }

        /// <summary>
        /// Non-null while a redemption is in flight; EnqueueAndTrigger checks it so that a second
        /// one is not started.
        /// </summary>
        private QuestRedemption CurrentRedemption;
        private readonly Queue<QuestRedemption> RedemptionQueue = new Queue<QuestRedemption>();
        /// <summary>
        /// Set by both redeem methods when they are called, so a drain that ends with a
        /// GetActiveQuests request still fires the completion steps if a redemption was queued
        /// earlier.
        /// </summary>
        private bool TriggerCompletionActionsWhenDoneProcessing;

        /// <summary>
        /// Holds at most one pending retry per quest id; a new failure replaces the earlier timer.
        /// </summary>
        private readonly Dictionary<string, IEnumerator> RetryCoroutines = new Dictionary<string, IEnumerator>();

        /// <summary>
        /// Leaves the completion flag untouched, so a queue that holds only these requests ends
        /// with no sync and no signal.
        /// </summary>
        public virtual void GetActiveQuests(GetActiveQuestsData data,
            Action<AwardedQuests> onAwardedQuestsReceived,
            Action<ServerErrorResponseDto> onGetQuestsError)
        {
            string url = ServerEnvironment.GetBaseQuestsUrl() + GET_ACTIVE_QUESTS_ENDPOINT;
            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest<GetActiveQuestsData, AwardedQuests>(
                url,
                data,
                awardedQuests =>
                {
                    onAwardedQuestsReceived(awardedQuests);
                    TriggerNextRequest();
                },
                errorResponse =>
                {
                    onGetQuestsError(errorResponse);
                    TriggerNextRequest();
                });
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);


            // The request is built now but sent only when it is dequeued, behind any pending
            // redemptions.
            EnqueueAndTrigger(new WebQuestRedemption(RequestProcessor, request));
        }

        public virtual void RedeemQuest(string questId, Action<string> onSuccess, Action<ServerErrorResponseDto> onError)
        {
            TriggerCompletionActionsWhenDoneProcessing = true;
            string url = string.Format(ServerEnvironment.GetBaseQuestsUrl() + REDEEM_QUEST_ENDPOINT, questId);
            WebRequest request = WebRequestFactory.CreateStringPostRequest(url,
                () =>
                {
                    onSuccess(questId);
                    TriggerNextRequest();
                },
                errorResponse =>
                {
                    onError(errorResponse);
                    // onError runs on every failure. The retry queues a new request with the same
                    // callbacks, so onError can fire again on each later failure.
                    LogAndRetry(errorResponse, questId, onSuccess, onError);
                    TriggerNextRequest();
                });
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            EnqueueAndTrigger(new WebQuestRedemption(RequestProcessor, request));
        }

        public virtual void RedeemClientQuest(string questId, Action<string> onSuccess)
        {
            TriggerCompletionActionsWhenDoneProcessing = true;
            // Runs synchronously when dequeued. Its callback calls TriggerNextRequest from inside
            // Redeem, so consecutive client redemptions are processed as nested calls.
            EnqueueAndTrigger(new ClientQuestRedemption(() =>
            {
                onSuccess(questId);
                TriggerNextRequest();
            }));
        }

        public void EnqueueAndTrigger(QuestRedemption redemption)
        {
            RedemptionQueue.Enqueue(redemption);
            // If A is enqueued and then B arrives while A runs, A starts at once and B waits until
            // A's callback calls TriggerNextRequest.
            if (CurrentRedemption == null)
            {
                TriggerNextRequest();
            }
        }

        public void TriggerNextRequest()
        {
            if (RedemptionQueue.Count > 0)
            {
                CurrentRedemption = RedemptionQueue.Dequeue();
                CurrentRedemption.Redeem();
                return;
            }

            // With the queue empty, the flag decides between finishing with a sync and the signal
            // or just going idle.
            if (TriggerCompletionActionsWhenDoneProcessing)
            {
                // Cleared before the sync and the dispatch, so anything a signal listener enqueues
                // starts right away.
                CurrentRedemption = null;
                TriggerCompletionActionsWhenDoneProcessing = false;

                ServerSyncCoordinator.RequestSyncLevel(SyncDataType.PlayerInventory, SyncLevelRequired.Force);
                ServerSyncCoordinator.RequestSyncLevel(SyncDataType.User, SyncLevelRequired.Force);
                ServerSyncCoordinator.SyncData();

                QuestRedemptionCompletedSignal.Dispatch();
                return;
            }

            CurrentRedemption = null;
        }

        public void LogAndRetry(ServerErrorResponseDto errorResponse, string questId, Action<string> onSuccess,
            Action<ServerErrorResponseDto> onError)
        {
            ChannelLogger.LogError("QUESTS",
                "Error redeeming quest " + questId + ": " + errorResponse.ErrorCode + ": " + errorResponse.ErrorDetail);
            // Waits 300 seconds before trying again.
            ScheduleRetry(300, questId, onSuccess, onError);
        }

        private void ScheduleRetry(float secsToWait, string questId, Action<string> onSuccess,
            Action<ServerErrorResponseDto> onError)
        {
            // The earlier wait is stopped through its stored enumerator before it is replaced.
            if (RetryCoroutines.ContainsKey(questId))
            {
                RoutineRunner.StopCoroutine(RetryCoroutines[questId]);
            }

            RetryCoroutines.AddOrSet(questId, WaitAndRefresh(secsToWait, questId, onSuccess, onError));
            RoutineRunner.StartCoroutine(RetryCoroutines[questId]);
        }

        private IEnumerator WaitAndRefresh(float secsToWait, string questId, Action<string> onSuccess,
            Action<ServerErrorResponseDto> onError)
        {
            yield return new WaitForSeconds(secsToWait);
            // Goes through RedeemQuest again, which sets the completion flag and rejoins the
            // queue; the dictionary entry stays after it fires.
            RedeemQuest(questId, onSuccess, onError);
        }
    }

    /// <summary>
    /// Sends a prebuilt web request; only that request's callbacks move the queue forward.
    /// </summary>
    class WebQuestRedemption : QuestRedemption
    {
        private readonly WebRequestProcessor RequestProcessor;
        private readonly WebRequest Request;

        public WebQuestRedemption(WebRequestProcessor requestProcessor, WebRequest request)
        {
            RequestProcessor = requestProcessor;
            Request = request;
        }

        public void Redeem()
        {
            RequestProcessor.Process(Request);
        }
    }

    class ClientQuestRedemption : QuestRedemption
    {
        private readonly Action SuccessAction;

        public ClientQuestRedemption(Action successAction)
        {
            SuccessAction = successAction;
        }

        public void Redeem()
        {
            SuccessAction();
        }
    }
}
