/*
 * Keeps the client's list of shown quests, held in ClientQuestHolder.Quests, in step with stored
 * progress and the quest server. A sync starts in LoadAvailableQuestsAndSync. It migrates and
 * loads local progress, prunes and re-adds feature unlock quests, then asks the server for active
 * quests. The reply goes through HandleAwardedQuests, which adds new normal, linear and hero
 * quests, drops the ones the server no longer lists, sorts the list and stores the next refresh
 * time. A coroutine waits until that time and repeats the request, and a failed request moves it
 * RETRY_DELAY_MINS out. Single quest refreshes, turn-ins and debug cheats edit the same list and
 * progress store and report through signals and metrics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BravoNor.Common;
using UnityEngine;
using BravoNor.Core.Services;
using BravoNor.Draper;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.NetworkRequest;
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Utilities;
using BravoNor.Engine.Utilities;
using DateTimeUtils = BravoNor.Engine.Utilities.DateTimeUtils;
using BravoNor.CopernicusEvents;

namespace BravoNor.Quests
{
    public class QuestProviderImpl : QuestProvider
    {
        public const string QUEST_DATA_PATH = "Quests/";
        /// <summary>
        /// Hours added to the current time when the server's NextAvailable is not in the future, so
        /// a refresh is still scheduled.
        /// </summary>
        public const int FAKE_HOUR_DELAY = 3;
        /// <summary>
        /// Minutes to wait before asking the server again after an error or a null get-quests
        /// reply.
        /// </summary>
        public const int RETRY_DELAY_MINS = 5;
        /// <summary>
        /// Name of the remote integer property holding the minimum hours between player refreshes,
        /// read by CanRefresh and DebugCheatEnableRefresh.
        /// </summary>
        public const string REFRESH_TIME_LIMIT_PROPERTY_NAME = "RefreshTimeLimit";
        /// <summary>
        /// Hours passed as the fallback when reading the refresh limit property.
        /// </summary>
        public const int DEFAULT_REFRESH_TIME_LIMIT = 20;
        /// <summary>
        /// Formatted with the quest id and appended to the base quests URL by DoServerQuestRefresh.
        /// </summary>
        public const string REFRESH_QUEST_ENDPOINT = "v1/quest/{0}/refresh";
        /// <summary>
        /// Hero chain status that StoreHeroChainCompletionState compares against to record a
        /// finished chain.
        /// </summary>
        public const string SERVER_QUEST_CHAIN_COMPLETED_TEXT = "Completed";

        [Inject]
        public QuestDataService QuestDataService { private get; set; }

        [Inject]
        public QuestRefreshTimeKeeper QuestRefreshTimeKeeper { private get; set; }

        [Inject]
        public HeroesQuestSettings HeroesQuestSettings { private get; set; }
        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }

        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }

        [Inject]
        public NewQuestAvailableSignal NewQuestAvailableSignal { private get; set; }

        [Inject]
        public QuestAvailabilityUpdatedSignal QuestAvailabilityUpdatedSignal { private get; set; }

        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject]
        public WebRequestProcessor RequestProcessor { private get; set; }

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public DraperAttributesBuilderInterface DraperAttributesBuilder { private get; set; }

        /// <summary>
        /// Starts and stops the WaitAndRefresh coroutine that drives scheduled server requests.
        /// </summary>
        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        [Inject]
        public QuestWebRedeemer QuestWebRedeemer { private get; set; }

        [Inject]
        public SyncQuestProgressSignal SyncQuestProgressSignal { private get; set; }

        [Inject]
        public QuestProgressMigrator QuestProgressMigrator { private get; set; }

        [Inject]
        public CopernicusQuestMetricsSender CopernicusQuestMetricsSender { private get; set;  }

        /// <summary>
        /// Owns the shared quest list that almost every method here reads or edits.
        /// </summary>
        [Inject]
        public ClientQuestHolder ClientQuestHolder { private get; set;  }

        /// <summary>
        /// Pending WaitAndRefresh coroutine, kept so ScheduleRefresh and HaltScheduledRefresh can
        /// stop it before a new one starts.
        /// </summary>
        protected IEnumerator ServerRefreshCoroutine = null;

        /// <summary>
        /// Set when a player refresh starts and cleared by both the success and the error callback
        /// of the refresh request.
        /// </summary>
        public bool IsRefreshing { get; private set; }

        /// <summary>
        /// Set when get-active-quests is sent and cleared in HandleAwardedQuests.
        /// </summary>
        public bool IsRequesting { get; private set; }

        /// <summary>
        /// Set by OnGetQuestsError and cleared when any awarded-quests reply arrives, including a
        /// null one.
        /// </summary>
        public bool RecentError { get; private set; }

        public bool IsActive( string questId )
        {
            // Builds the id list and scans it, so this is true only when a quest with this exact
            // id is in the holder list.
            return GetActiveQuests().Contains( questId );
        }

        public void RefreshQuest( string questId )
        {
            // CanRefresh also allows ids that are not in the list, so refreshingQuest below may be
            // null.
            if ( !CanRefresh( questId ) )
            {
                return;
            }
            IsRefreshing = true;
            ClientQuestData refreshingQuest = GetClientDataFromActiveList( questId );
            // When the quest is not in the list, IndexOf gives -1 and nothing is removed.
            int questIndex = ClientQuestHolder.Quests.IndexOf( refreshingQuest );
            if ( questIndex >= 0 )
            {
                ClientQuestHolder.Quests.RemoveAt( questIndex );
            }
            // The time is stamped and saved before the server replies, so the refresh limit
            // applies even when the request then fails.
            LocalDataProvider.GetLocalData().LastQuestRefresh = DateTimeFactory.UtcNow();
            LocalDataProvider.PersistLocalData();
            CopernicusQuestMetricsSender.SendQuestMetrics( questId, refreshingQuest, CopernicusQuestEventType.Refreshed );
            // The replacement quest comes back as an AwardedQuests reply and enters the list
            // through OnAwardedQuestsReceived.
            DoServerQuestRefresh( questId );
        }

        private void DoServerQuestRefresh( string questId )
        {
            // The body is the current attribute dictionary as JSON, and the reply is read as
            // AwardedQuests.
            string url = ServerEnvironment.GetBaseQuestsUrl() + string.Format( REFRESH_QUEST_ENDPOINT, questId );
            Dictionary<string, string> attributes = DraperAttributesBuilder.BuildCurrentAttributes();
            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest<Dictionary<string, string>, AwardedQuests>( url, attributes, (response) =>
            {
                IsRefreshing = false;
                OnAwardedQuestsReceived( response );
            }, ( errorResponse ) =>
            {
                IsRefreshing = false;
                OnRefreshQuestError( errorResponse, questId );
            } );
            WebRequestFactory.AddAuthTokenHeaders( request );
            WebRequestFactory.AddVersionsHeaders( request );
            RequestProcessor.Process( request );
        }

        private void OnRefreshQuestError(ServerErrorResponseDto errorResponse, string questId)
        {
            // Only an InvalidParameter error changes state: the quest's stored progress is cleared
            // and saved. Other errors just end the refresh.
            if (errorResponse.ErrorCode == ServerErrorResponseDto.ErrorCodes.InvalidParameter)
            {
                ChannelLogger.LogWarning("QUESTS", "Invalid parameter. Clearing progress for quest " + questId + ".");
                QuestProgressProvider.ClearProgress(questId);
                QuestProgressProvider.PersistPlayerProgress();
            }
        }

        GetActiveQuestsData CreateGetActiveQuestsData()
        {
            // maxQuests leaves room for feature unlock quests already shown. For example, a max of
            // 5 with 2 feature unlock quests in the list asks the server for at most 3.
            return new GetActiveQuestsData()
            {
                maxQuests = HeroesQuestSettings.GetMaxActiveQuests() - GetNumberOfActiveFeatureUnlockQuests(),
                gameState = DraperAttributesBuilder.BuildCurrentAttributes()
            };
        }

        private int GetNumberOfActiveFeatureUnlockQuests()
        {
            List<ClientQuestData> activeQuests = ClientQuestHolder.Quests;
            // Counts entries whose id the definition utils mark as feature unlock quests.
            return activeQuests.Count(q => QuestDefinitionUtils.IsFeatureUnlockQuest(q.Id));
        }

        private void EnqueueFeatureUnlockQuests(IEnumerable<string> quests)
        {
            // Progress is saved once after the loop, and only if at least one quest was handled.
            bool progressDirty = false;
            foreach (string quest in quests)
            {
                QuestProgression.ProgressionState progressionState = QuestProgressUtils.GetUpdatedProgressionState(quest);
                // Redeemed feature unlock quests are skipped, so a quest already turned in is not
                // shown again.
                if (progressionState != QuestProgression.ProgressionState.REDEEMED)
                {
                    progressDirty = true;
                    ClientQuestData data = new ClientQuestData
                    {
                        Id = quest,
                        LinearProgression = true,
                        QuestType = QuestType.FeatureUnlock,
                        UtcStartTime = DateTimeFactory.UtcNow()
                    };
                    // New ids are added to the list. Ids already present keep their entry but get
                    // their local progress reset.
                    UpdateAvailableFeatureUnlockQuest(data, quest);
                }
            }
            if (progressDirty)
            {
                QuestProgressProvider.PersistPlayerProgress();
            }
        }

        public void DebugCheatQueueFeatureUnlockQuest(string questId)
        {
            // Wraps the single id so it goes through the same path as a normal queue.
            List<string> quests = new List<string>();
            quests.Add(questId);
            EnqueueFeatureUnlockQuests(quests);
        }

        public List<string> GetActiveQuests()
        {
            // Returns a copy of the ids in list order, so callers can loop over it while
            // redemptions remove entries from the holder list.
            List<string> questIds = new List<string>();
            foreach (ClientQuestData questData in ClientQuestHolder.Quests)
            {
                questIds.Add(questData.Id);
            }
            return questIds;
        }

        public bool CanRefresh(string questId)
        {
            // Hours since LastQuestRefresh are compared with the remote limit. For example, with a
            // limit of 20, a refresh 19.5 hours ago gives false and one 20 hours ago passes.
            TimeSpan timeSinceRefresh = DateTimeFactory.UtcNow() - LocalDataProvider.GetLocalData().LastQuestRefresh;
            int timeLimit = GatsClient.GetIntegerProperty(REFRESH_TIME_LIMIT_PROPERTY_NAME, DEFAULT_REFRESH_TIME_LIMIT);
            bool passedTimeLimit = timeSinceRefresh.TotalHours >= timeLimit;
            // Past the limit, a quest is refreshable only if it is absent from the list or is a
            // random quest.
            return passedTimeLimit && 
                (GetClientDataFromActiveList(questId) == null 
                    || GetClientDataFromActiveList(questId).IsRandomQuest());
        }

        public virtual int GetDisplayedQuestsCount()
        {
            // Virtual so a subclass can report a different shown count than the raw list size.
            return ClientQuestHolder.Quests.Count;
        }

        public void LoadAvailableQuestsAndSync( SyncRequest syncRequest )
        {
            //These should get run before we get any potential active quests from the server to see if we need to
            //cleanup an old quest progression
            QuestProgressMigrator.MigrateLinearQuests();
            // Before the HQ feature is unlocked, the sync is reported as successful without any
            // server call and the list is left as it was.
            if (!FeatureUnlockUtils.IsPlantHqUnlocked())
            {
                syncRequest.OnCompletion(true);
                return;
            }

            //Load current progress to throw away quests that are completed. Will not be guaranteed up to date, but
            //server attempts will fix this discrepancy
            List<ClientQuestData> localQuestProgress = LoadInProgressQuests();
            // Feature unlock migration runs after local progress is loaded and before pruning, so
            // pruning sees migrated progress.
            QuestProgressMigrator.MigrateFeatureUnlockQuests();

            // Seeds completed hero chains from saved data before the server reply updates them.
            ClientQuestHolder.SetCompletedHeroChains(LocalDataProvider.GetLocalData().CompletedHeroChains);

            List<string> featureUnlockAvailableQuests = FeatureUnlockUtils.GetFeatureUnlockAvailableQuests();
            RemoveInactiveLocalFeatureUnlockQuests(localQuestProgress, featureUnlockAvailableQuests);
            // The holder list is rebuilt from local data here, so quests can be shown while the
            // server request is still pending.
            AddLocalQuestsToAvailableQuests(localQuestProgress, featureUnlockAvailableQuests);

            //Update active quests and next list time from the server
            GetActiveQuestsFromServer( syncRequest );
        }

        List<ClientQuestData> LoadInProgressQuests()
        {
            // Returns every stored progression that is not yet redeemed. Redeemed ones are sent
            // for redemption and left out, and server failures are ignored.
            List<ClientQuestData> availableQuests = new List<ClientQuestData>();
            QuestProgress questProgress = QuestProgressProvider.GetAllPlayerProgress();

            foreach (QuestProgression progression in questProgress.Progression)
            {
                string questId = progression.QuestData.Id;
                if (QuestProgressUtils.GetUpdatedProgressionState(questId) != QuestProgression.ProgressionState.REDEEMED)
                {
                    // Deprecated linear quests are redeemed with the server but still returned. If
                    // the server accepts, HandleServerQuestRedeemed removes them from the list
                    // later.
                    if (IsDeprecatedQuest(progression.QuestData))
                    {
                        QuestWebRedeemer.RedeemQuest(questId, 
                            (quest) => { HandleServerQuestRedeemed(quest); },
                            (doNothingOnFail) => { });
                    }
                    availableQuests.Add(progression.QuestData);
                }
                else
                {
                    QuestWebRedeemer.RedeemQuest(questId,
                        (quest) => { HandleServerQuestRedeemed(quest); },
                        (doNothingOnFail) => { });
                }
            }

            return availableQuests;
        }

        void RemoveInactiveLocalFeatureUnlockQuests(List<ClientQuestData> localQuests, List<string> activeFeatureUnlockQuests)
        {
            // The loop runs backwards so RemoveAt does not shift entries that have not been
            // checked yet.
            for (int i = localQuests.Count - 1; i >= 0; i--)
            {
                string quest = localQuests[i].Id;
                // Only feature unlock quests that are no longer available are dropped. Other quest
                // types stay until the server reply is handled.
                if (!activeFeatureUnlockQuests.Contains(quest) && QuestDefinitionUtils.IsFeatureUnlockQuest(quest))
                {
                    //Only data behind feature unlock quests is the progress display value, so nuke it. This allows quests to 
                    //display the old unlock value for each time a guy re-plays. Not the cleanest thing, but behind a feature flag
                    //which should be removed when the feature is
                    QuestProgressProvider.ClearProgress(quest);
                    localQuests.RemoveAt(i);
                }
            }
        }

        void AddLocalQuestsToAvailableQuests(IEnumerable<ClientQuestData> localQuestProgress, IEnumerable<string> activeFeatureUnlockQuests)
        {
            // Replaces the holder list with local quests first. Feature unlock quests are then
            // appended, or reset if their id is already present.
            ClientQuestHolder.Quests.Clear();
            ClientQuestHolder.Quests.AddRange(localQuestProgress);
            EnqueueFeatureUnlockQuests(activeFeatureUnlockQuests);
            // The availability signal is sent before the list is sorted.
            QuestAvailabilityUpdatedSignal.Dispatch();
            MyBadSort(ClientQuestHolder.Quests, CompareQuests);
        }

        public void GetActiveQuestsFromServer( SyncRequest syncRequest )
        {
            GetActiveQuestsData data = CreateGetActiveQuestsData();
            // Both callbacks capture syncRequest, so success and failure report to whoever started
            // the sync.
            QuestWebRedeemer.GetActiveQuests( data,
                (awardedQuests) => { OnAwardedQuestsReceivedFromGetQuests( awardedQuests, syncRequest ); },
                (awardedQuests) => { OnGetQuestsError( awardedQuests, syncRequest ); } );
            IsRequesting = true;
        }

        public void DebugCheatAssignQuest( string questId )
        {
            // Sends the minutes until the stored next quest time, cut to a whole number. Errors
            // are ignored.
            string url = ServerEnvironment.GetBaseQuestsUrl()
                + string.Format( "v1/cheat?questId={0}&minutesTillNext={1}", questId, ( int )QuestRefreshTimeKeeper.NextQuestTime().TotalMinutes );
            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest<AwardedQuests>(
                url, OnAwardedQuestsReceived, ( errorResponse ) => { } );
            WebRequestFactory.AddAuthTokenHeaders( request );
            WebRequestFactory.AddVersionsHeaders( request );
            RequestProcessor.Process( request );
        }

        public void DebugCheatSetNextAvailableMinutes( int minutesTillNext, Action<ServerErrorResponseDto> onErrorAction )
        {
            string url = ServerEnvironment.GetBaseQuestsUrl()
                + string.Format( "v1/cheat?minutesTillNext={0}", minutesTillNext );
            // Same cheat request without a quest id. The caller receives any error through
            // onErrorAction.
            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest<AwardedQuests>(
                url, OnAwardedQuestsReceived, onErrorAction );
            WebRequestFactory.AddAuthTokenHeaders( request );
            WebRequestFactory.AddVersionsHeaders( request );
            RequestProcessor.Process( request );
        }

        public void DebugCheatEnableRefresh()
        {
            // Moves LastQuestRefresh back by exactly the limit, so CanRefresh's "at least" test
            // passes right away.
            int timeLimit = GatsClient.GetIntegerProperty(REFRESH_TIME_LIMIT_PROPERTY_NAME, 
                DEFAULT_REFRESH_TIME_LIMIT);
            LocalDataProvider.GetLocalData().LastQuestRefresh = 
                DateTimeFactory.UtcNow().AddHours( -timeLimit );
            LocalDataProvider.PersistLocalData();
        }

        public void OnAwardedQuestsReceivedFromGetQuests( AwardedQuests quests, SyncRequest syncRequest )
        {
            // Unlike OnAwardedQuestsReceived, a good reply here forwards the sync request through
            // SyncQuestProgressSignal instead of completing it directly.
            RecentError = false;
            // On a null response RecentError is still cleared, the sync request is reported as
            // failed and a retry is scheduled RETRY_DELAY_MINS minutes from now.
            if ( quests == null )
            {
                ChannelLogger.LogError( "QUESTS", "Recieved invalid AwardedQuests response from server." );
                syncRequest.OnCompletion( false );
                ScheduleRetry();
                return;
            }
            HandleAwardedQuests( quests );
            SyncQuestProgressSignal.Dispatch( syncRequest );
            // The refresh is scheduled after HandleAwardedQuests has stored the server's next
            // time, so NextQuestTime reflects this reply.
            ScheduleRefresh( ( float )QuestRefreshTimeKeeper.NextQuestTime().TotalSeconds );
        }

        public void OnAwardedQuestsReceived( AwardedQuests quests )
        {
            // Used for player refresh, unknown-quest refresh and cheat replies. A null reply is
            // logged and dropped without scheduling anything.
            RecentError = false;
            if ( quests == null )
            {
                ChannelLogger.LogError( "QUESTS", "Recieved invalid AwardedQuests response from server." );
                return;
            }
            HandleAwardedQuests( quests );
            ScheduleRefresh( ( float )QuestRefreshTimeKeeper.NextQuestTime().TotalSeconds );
        }

        void HandleAwardedQuests( AwardedQuests quests )
        {
            // New quests are added before inactive ones are removed, so a quest listed in the
            // reply is never dropped and re-added.
            CreateQuestsFromServerResponse( quests );
            StoreHeroChainCompletionState(quests.Chains);
            RemoveInactiveQuests( ClientQuestHolder.Quests, quests );
            MyBadSort(ClientQuestHolder.Quests, CompareQuests);
            PrintAvailableQuests();
            // NextAvailable and the current time are both epoch milliseconds. For example, a value
            // 1000 ms earlier than now gives -1000, and the time is replaced with now plus
            // FAKE_HOUR_DELAY hours.
            if ( quests.NextAvailable - DateTimeUtils.ToEpochTimeMillis( DateTimeFactory.UtcNow() ) <= 0 )
            {
                //This is bad! This means the next refresh has occured (or is about to) already according to the
                //server but the request to refresh those quests hasn't returned yet. Force a fake refresh in 3h
                ChannelLogger.LogWarning( "QUESTS", "Recieved quests.NextAvailable time that is in the past." );
                quests.NextAvailable = (long)DateTimeUtils.ToEpochTimeMillis( DateTimeFactory.UtcNow().AddHours( FAKE_HOUR_DELAY ) );
            }
            // Callers read the stored time back through NextQuestTime to schedule the next
            // request.
            QuestRefreshTimeKeeper.SetRefreshTime( quests.NextAvailable );

            IsRequesting = false;

            QuestAvailabilityUpdatedSignal.Dispatch();
        }

        void CreateQuestsFromServerResponse( AwardedQuests quests )
        {
            foreach ( IndividualQuest dailyQuest in quests.Quests )
            {
                // Server quests are typed LinearProgression when the definition utils place them
                // in the linear progression, and Normal otherwise.
                bool inLinearProgression = QuestDefinitionUtils.IsInLinearProgression(dailyQuest.Id);
                ProcessIndividualQuest( dailyQuest, inLinearProgression ? QuestType.LinearProgression : QuestType.Normal );
            }

            //in hero quests case, there will only be at most one active quest per hero non-null chain.Active
            foreach ( KeyValuePair<string, HeroQuestChain> kvp in quests.Chains )
            {
                string heroId = kvp.Key;
                // Each chain contributes at most its Active quest, tied to the hero id taken from
                // the dictionary key. Chains with no active quest add nothing.
                var quest = kvp.Value.Active;

                if ( quest != null )
                {
                    ProcessHeroQuest( quest, heroId );
                }
            }
        }

        void StoreHeroChainCompletionState(Dictionary<string, HeroQuestChain> heroChains)
        {
            foreach ( KeyValuePair<string, HeroQuestChain> kvp in heroChains )
            {
                string heroId = kvp.Key;
                HeroQuestChain chain = kvp.Value;

                if ( chain.Status == SERVER_QUEST_CHAIN_COMPLETED_TEXT )
                {
                    // Every chain whose status equals the completed text adds its hero id to the
                    // saved collection. The holder is then updated and the data saved once per
                    // reply.
                    LocalDataProvider.GetLocalData().CompletedHeroChains.Add( heroId );
                }
            }
            ClientQuestHolder.SetCompletedHeroChains(LocalDataProvider.GetLocalData().CompletedHeroChains);
            LocalDataProvider.PersistLocalData();
        }

        void ProcessIndividualQuest( IndividualQuest dailyQuest, QuestType questType )
        {
            // Only quests with definition data become client entries. An id already in the list
            // keeps its existing entry, including its claim token and start time.
            if ( QuestDataService.Exists( dailyQuest.Id ) )
            {
                ClientQuestData clientQuest = CreateClientQuest( dailyQuest, questType );

                if ( QuestIsNew( clientQuest ) )
                {
                    AddQuest( clientQuest );
                }
            }
            else
            {
                ChannelLogger.LogWarning("QUESTS", "Attempting to refresh unknown quest: " + dailyQuest.Id);
                //Trigger a refresh on specific quests that this server says are active but we can't find the dataset for. This means that
                //there's something we're missing and we'll thus take this shortcoming to denote an invalid quest and make the server
                //refresh it
                DoServerQuestRefresh( dailyQuest.Id );
            }
        }

        void ProcessHeroQuest( IndividualQuest dailyQuest, string heroId )
        {
            // Hero quests skip the definition check that ProcessIndividualQuest makes before
            // adding.
            ClientQuestData clientQuest = CreateClientQuest( dailyQuest, QuestType.HeroQuest );
            clientQuest.AssociatedHeroId = heroId;

            if ( QuestIsNew( clientQuest ) )
            {
                AddQuest( clientQuest );
            }
        }

        ClientQuestData CreateClientQuest( IndividualQuest dailyQuest, QuestType questType )
        {
            // LinearProgression is true for every type except Normal. Reward holds only the gem
            // amount, and the start time is the client's clock at creation.
            ClientQuestData clientQuest = new ClientQuestData
            {
                Claim = dailyQuest.ClaimToken,
                Reward = dailyQuest.Rewards.gems,
                Rewards = dailyQuest.Rewards,
                Id =  dailyQuest.Id,
                LinearProgression = questType != QuestType.Normal,
                QuestType = questType,
                UtcStartTime = DateTimeFactory.UtcNow()
            };
            return clientQuest;
        }

        void RemoveInactiveQuests( List<ClientQuestData> availableQuests, AwardedQuests quests )
        {
            // Walks backwards so removals are safe. Feature unlock quests are kept whatever the
            // reply says, while other quests the reply does not list lose their progress and their
            // entry.
            for (int i = availableQuests.Count - 1; i >= 0; i--)
            {
                string quest = availableQuests[i].Id;
                if ( !IsQuestActive( quests, quest ) && !QuestDefinitionUtils.IsFeatureUnlockQuest(quest))
                {
                    QuestProgressProvider.ClearProgress(quest);
                    availableQuests.RemoveAt(i);
                }
            }
        }

        bool IsQuestActive(  AwardedQuests quests, string questId )
        {
            // Checks the flat quest list first, then the active quest of each hero chain.
            for ( int i = 0; i < quests.Quests.Count; i++ )
            {
                if ( quests.Quests[i].Id == questId )
                {
                    return true;
                }
            }

            foreach ( HeroQuestChain chain in quests.Chains.Values )
            {
                if ( chain.Active != null && chain.Active.Id == questId )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sync request for scheduled refreshes: completion is a no-op, so no caller waits on the
        /// result.
        /// </summary>
        public class IsolatedSyncRequest : SyncRequest
        {
            public override void OnCompletion(bool success)
            {
            }
        }

        public void OnGetQuestsError( ServerErrorResponseDto errorResponse, SyncRequest syncRequest )
        {
            // Marks the error, fails the sync and logs the error code and detail. It then retries
            // after RETRY_DELAY_MINS.
            RecentError = true;
            syncRequest.OnCompletion( false );
            ChannelLogger.LogError("QUESTS", "Error getting active quests: " + errorResponse.ErrorCode + ": " + errorResponse.ErrorDetail);
            ScheduleRetry();
        }

        void ScheduleRetry()
        {
            // Stores now plus the retry delay as epoch milliseconds. For example, a failure at
            // 12:00 stores 12:05 and waits about 300 seconds.
            double msWait = DateTimeUtils.ToEpochTimeMillis( DateTimeFactory.UtcNow().AddMinutes( RETRY_DELAY_MINS ) );
            QuestRefreshTimeKeeper.SetRefreshTime( ( long )msWait );
            // Scheduling reads the time back from the time keeper, so retries and normal refreshes
            // share one path.
            ScheduleRefresh( ( float )QuestRefreshTimeKeeper.NextQuestTime().TotalSeconds );
        }

        public void HaltScheduledRefresh()
        {
            // Stops the pending coroutine if one was started. The reference is kept, and the next
            // ScheduleRefresh replaces it.
            if ( ServerRefreshCoroutine != null )
            {
                RoutineRunner.StopCoroutine(ServerRefreshCoroutine);
            }
        }

        void ScheduleRefresh( float secsToWait )
        {
            // Stopping the old coroutine first keeps at most one scheduled request pending.
            HaltScheduledRefresh();
            ServerRefreshCoroutine = WaitAndRefresh( secsToWait );
            RoutineRunner.StartCoroutine(ServerRefreshCoroutine);
        }

        IEnumerator WaitAndRefresh( float secondsToWait )
        {
            // The target is fixed once, then the clock is polled every second. Waiting therefore
            // follows DateTimeFactory time rather than the frame timer.
            DateTime now = DateTimeFactory.UtcNow();
            DateTime targetDateTime = now.AddSeconds( secondsToWait );
            // With a zero or negative wait the loop is skipped and the request is sent as soon as
            // the coroutine starts.
            while ( targetDateTime.Subtract( DateTimeFactory.UtcNow() ) > TimeSpan.Zero )
            {
                yield return new WaitForSeconds( 1f );
            }
            // Force level, with a request whose completion is ignored.
            GetActiveQuestsFromServer( new IsolatedSyncRequest() { LevelRequired = SyncLevelRequired.Force } );
        }

        void MyBadSort( List<ClientQuestData> list, Comparison<ClientQuestData> comparer)
        {
            // Repeats passes of adjacent swaps until a full pass makes no swap. Equal items are
            // never swapped, so their order is kept.
            var done = false;

            while(!done)
            {
                done = true;

                for(var i = 0; i < list.Count - 1; ++i)
                {
                    var q1 = list[i];
                    var q2 = list[i + 1];

                    // For example, a random quest ahead of a non-random one compares as 1, so the
                    // two trade places.
                    if(comparer(q1, q2) > 0)
                    {
                        done = false;

                        list[i + 1] = q1;
                        list[i] = q2;
                    }
                }    
            }
        }

        int CompareQuests( ClientQuestData quest1, ClientQuestData quest2 )
        {
            // Non-random quests go ahead of random ones. Only when both share the same randomness
            // are the id prefixes compared.
            if ( !quest1.IsRandomQuest() && quest2.IsRandomQuest() )
            {
                return -1;
            }
            if ( quest1.IsRandomQuest() && !quest2.IsRandomQuest() )
            {
                return 1;
            }
            // The first id starting with "F" gives -1, even when both start with it, so such a
            // pair is not swapped. Neither starting with it gives 0.
            if ( quest1.Id.StartsWith( "F" ) )
            {
                return -1;
            }
            if ( quest2.Id.StartsWith( "F" ) )
            {
                return 1;
            }
            return 0;
        }

        void PrintAvailableQuests()
        {
            // Passes a delegate rather than a finished string, so the text is built only when the
            // logger calls it.
            ChannelLogger.LogVerbose( "QUESTS", () =>
            {
                return GenerateDebugStringForAvailableQuests();
            });
        }

        string GenerateDebugStringForAvailableQuests()
        {
            List<ClientQuestData> availableQuests = ClientQuestHolder.Quests;
            // Output looks like "Available (2):A(Normal,COMPLETE), B(HeroQuest,COMPLETE)", with
            // commas only between entries.
            var sb = new StringBuilder( "Available (" ).Append( availableQuests.Count ).Append( "):" );
            for ( int i = 0; i < availableQuests.Count; i++ )
            {
                ClientQuestData quest = availableQuests[i];
                sb.Append( quest.Id ).Append( "(" ).Append( quest.QuestType ).Append( "," ).Append( QuestProgressUtils.GetUpdatedProgressionState( quest.Id ) ).Append( ")" );
                if ( i < availableQuests.Count - 1 )
                {
                    sb.Append( ", " );
                }
            }
            return sb.ToString();
        }

        void UpdateAvailableFeatureUnlockQuest(ClientQuestData data, string quest)
        {
            if ( QuestIsNew( data ) )
            {
                AddQuest( data );
            }
            else
            {
                // Re-queued feature unlock quests keep their entry, but their local progress
                // starts over.
                QuestProgressProvider.ResetLocalFeatureUnlockProgress( quest );
            }

            //The magnitude of original unlock amount won't change between queues, so just update the value we've looked 
            //up min in the data object using the magnitude of _this_ unlock
            int previousUnlock = UserService.GetTagValue( DynamicTagType.LinearQuestProgressFeatureUnlock, quest );
            QuestProgressProvider.RecordPlayerProgress( quest, "FeatureUnlock", previousUnlock );
        }

        bool QuestIsNew(ClientQuestData data)
        {
            // Matches only by id, so a quest with other changed fields still counts as present.
            return ClientQuestHolder.Quests.Find(q => { return q.Id == data.Id; }) == null;
        }

        void AddQuest(ClientQuestData data)
        {
            // The entry is added and its progression created before the signal and metrics, so
            // listeners find both already in place.
            ClientQuestHolder.Quests.Add(data);
            QuestProgressProvider.CreateQuestProgression(data);
            NewQuestAvailableSignal.Dispatch(data.Id);
            CopernicusQuestMetricsSender.SendQuestMetrics( data.Id, data, CopernicusQuestEventType.Issued );
        }

        public virtual bool IsDeprecatedQuest( ClientQuestData questData )
        {
            // Only linear progression quests can be deprecated. With no active local progression
            // every one is, and otherwise those outside the current progression are.
            if ( QuestDefinitionUtils.GetAccurateQuestType( questData ) != QuestType.LinearProgression )
            {
                return false;
            }
            var activeLocalQuestProgression = HeroesQuestSettings.GetActiveLocalQuestProgression();
            if ( activeLocalQuestProgression == null )
            {
                return true;
            }
            return !QuestDefinitionUtils.IsInLinearProgression( questData.Id );

        }

        public QuestReward GetQuestReward(string questId)
        {
            // A quest not in the list gives an empty QuestReward rather than null.
            ClientQuestData quest = GetClientDataFromActiveList(questId);
            if(quest != null)
            {
                return QuestRewardUtils.PullQuestRewardFromClientQuestData(quest);
            }

            return new QuestReward();
        }

        //Returns whether or not we had any quests to try to turn in (whether they succeed or not is not checked) and requests them all if so
        public bool TurnInPendingQuests()
        {
            bool anyResults = false;
            // Works from a copy of the ids, because successful redemptions remove entries from the
            // holder list during these loops.
            List<string> quests = GetActiveQuests();

            //In order for us to actually turn in our feature unlock-type quests, major problems can arise in cases where a turned
            //in featured quest queues another (which is normal in the case of HQ, where other quest data will already be 
            //available at the time of turn in). The featured quest manager needs to be sequential in its turn in behavior, so we
            //remove all feature unlock quests from the order they would normally come in and then put them back in
            foreach ( string quest in quests)
            {
                if ( QuestDefinitionUtils.IsFeatureUnlockQuest( quest ) )
                {
                    continue;
                }
                // The call comes first in the OR, so every quest is tried even after an earlier
                // one returned true.
                anyResults = RedeemQuest( quest ) || anyResults;
            }

            foreach ( string quest in quests )
            {
                if ( !QuestDefinitionUtils.IsFeatureUnlockQuest( quest ) )
                {
                    continue;
                }
                anyResults = RedeemQuest( quest ) || anyResults;
            }
            return anyResults;
        }

        public bool RedeemQuest(string questId)
        {
            // Returns true once a redemption request is sent, but only for a quest that is in the
            // list and COMPLETE. The server's result is not awaited.
            QuestProgression.ProgressionState state = QuestProgressUtils.GetUpdatedProgressionState(questId);
            ChannelLogger.LogVerbose("QUESTS", String.Format("Attempting to turn in {0}. Status: {1}", questId, state));
            ClientQuestData data = GetClientDataFromActiveList(questId);
            if(data != null && state == QuestProgression.ProgressionState.COMPLETE)
            {
                if ( QuestDefinitionUtils.IsFeatureUnlockQuest(questId) )
                {
                    // Feature unlock quests go through the client redeemer, and others through the
                    // server. Server failures are ignored.
                    QuestWebRedeemer.RedeemClientQuest( questId, HandleClientQuestRedeemed );
                }
                else
                {
                    QuestWebRedeemer.RedeemQuest( questId, ( quest ) => { HandleServerQuestRedeemed( quest ); },
                    ( doNothingOnFail ) => { } );
                }
                return true;
            }

            return false;
        }
        void HandleClientQuestRedeemed( string questId )
        {
            // Runs the shared cleanup, then records the unlock. Re-queuing the available feature
            // unlock quests can add the next one in the sequence.
            HandleServerQuestRedeemed( questId );
            FeatureUnlockUtils.RecordFeatureUnlocked( questId );
            EnqueueFeatureUnlockQuests( FeatureUnlockUtils.GetFeatureUnlockAvailableQuests() );
        }

        void HandleServerQuestRedeemed(string questId)
        {
            // Progress is cleared and saved even when the quest is not in the list. Tagging,
            // metrics and removal happen only for listed quests.
            QuestProgressProvider.ClearProgress(questId);
            QuestProgressProvider.PersistPlayerProgress();
            ClientQuestData clientQuestData = GetClientDataFromActiveList(questId);
            if(clientQuestData == null)
            {
                return;
            }
            if ( QuestDefinitionUtils.GetAccurateQuestType( clientQuestData ) == QuestType.LinearProgression )
            {
                // Linear progression quests also get a per-quest user tag, saved right away.
                UserService.Tag( DynamicTagType.DynamicUserLQ, questId, 1 );
                UserService.Save();
            }
            CopernicusQuestMetricsSender.SendGameCurrencyMetrics( clientQuestData );
            CopernicusQuestMetricsSender.SendQuestMetrics( questId, clientQuestData, CopernicusQuestEventType.Completed );

            UserService.Tag(UserTag.TotalQuestCompletions, 1);

            ClientQuestHolder.Quests.Remove(clientQuestData);
            QuestAvailabilityUpdatedSignal.Dispatch();
        }

        ClientQuestData GetClientDataFromActiveList(string questId)
        {
            // Returns the first entry with a matching id, or null when there is none.
            return ClientQuestHolder.Quests.Find(data => { return data.Id == questId; });
        }
    }
}
