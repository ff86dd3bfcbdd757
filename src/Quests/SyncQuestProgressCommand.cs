/*
 * Uploads locally accumulated quest progress to the quests server and merges the server's answer
 * into the stored progress. Execute finishes at once with false when offline, or when the request
 * only asks for a sync if necessary and there is neither a staged sync file nor unsynced delta.
 * Otherwise the command retains itself and DoSync runs. DoSync stages the payload in a sync file
 * with a batch identifier before posting, so an interrupted upload can be resent under the same
 * identifier. The command stays retained until HandleFailure or the final HandleSuccess reports to
 * SyncRequest and releases it.
 */
using BravoNor.Application;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using strange.extensions.command.impl;

namespace BravoNor.Quests
{
    public class SyncQuestProgressCommand : HeroesCommand
    {
        [Inject]
        public SyncRequest SyncRequest { private get; set; }

        [Inject]
        public LocalQuestProgressSyncPersister SyncPersister { private get; set; }

        [Inject]
        public LocalQuestProgressPersister ProgressPersister { private get; set; }

        [Inject]
        public QuestProgressHolder ProgressHolder { private get; set; }
        
        [Inject]
        public LocalQuestProgressDeltaPersister DeltaPersister { private get; set; }

        [Inject]
        public QuestProgressDeltaHolder DeltaHolder { private get; set; }
        
        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }
        
        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject]
        public Common.NimbleNetwork NimbleNetworkWrapper { private get; set; }

        [Inject]
        public QuestProgressDtoTranslator QuestProgressDtoTranslator { private get; set; }

        [Inject]
        public GuidGenerator GuidGenerator { private get; set; }

        public override void Execute()
        {
            if (NimbleNetworkWrapper.GetNetworkStatus() ==
                NimbleBridge_Network.NimbleBridge_Network_Status.NimbleBridge_Network_Status_OnLine) {
                // Don't execute if we don't need sync and not a block sync request   
                if (LevelIsIfDeltaAndNothingToSync()) {
                    ChannelLogger.LogDebug("PERSISTENCE", "[SyncQuestProgressCommand] Nothing to sync");
                    // Reports false exactly as the offline branch does, so the result alone does
                    // not tell nothing-to-sync apart from offline.
                    SyncRequest.OnCompletion(false);
                    
                } else {
                    ChannelLogger.LogDebug("PERSISTENCE", "[SyncQuestProgressCommand] Execute");
                    // Retain keeps the command alive across the asynchronous request.
                    // HandleFailure and the final branch of HandleSuccess release it.
                    Retain();
                    DoSync();
                }
            } else {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncQuestProgressCommand] Offline");
                SyncRequest.OnCompletion(false);
            }
        }

        private bool LevelIsIfDeltaAndNothingToSync()
        {
            // True only when all three hold: the level is IfNecessary, no staged sync file exists,
            // and the delta holder has nothing pending. Any other level forces an upload even with
            // nothing pending.
            return SyncRequest.LevelRequired == SyncLevelRequired.IfNecessary && !SyncPersister.FileExists() &&
                   !DeltaHolder.NeedsSync();
        }

        private void DoSync() {
            // Captured before loading, so the two branches below can tell a batch left staged from
            // an earlier attempt apart from a fresh one.
            bool syncedFileAlreadyExisted = SyncPersister.FileExists();
            QuestProgress progress = SyncPersister.LoadOrCreate();
            
            // Could have crashed or if we didn't save a sync request out
            if (syncedFileAlreadyExisted && progress.BatchIdentifier == null) {
                // The leftover batch gets an identifier and is rewritten, so its resend carries
                // the same one that is saved on disk.
                progress.BatchIdentifier = GuidGenerator.GenerateGuid();
                SyncPersister.Write(progress);
            }

            // We are syncing a new delta
            if (!syncedFileAlreadyExisted) {
                // The delta is first written to the sync file and only then cleared. The emptied
                // delta is persisted last, so the progress is already on disk as the staged batch
                // before its delta copy is wiped.
                progress = DeltaHolder.GetProgress();
                progress.BatchIdentifier = GuidGenerator.GenerateGuid();
                SyncPersister.Write(progress);
                DeltaHolder.ClearProgress();
                DeltaPersister.Write(DeltaHolder.GetProgress());
            }
            
            QuestProgressDto progressDto = QuestProgressDtoTranslator.ToDto(progress);

            var url = GenerateUrl();

            var request = WebRequestFactory.CreateSerializedJsonPostRequest<QuestProgressDto, AwardedQuests>(url, progressDto, HandleSuccess, HandleFailure);
            
            // The header carries the same batch identifier that is stored in the sync file for
            // this payload.
            request.HeaderProviders.Add(new BatchIdentifierWebRequestHeaderProvider(progress.BatchIdentifier));

            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);

            WebRequestProcessor.Process(request);
        }

        private string GenerateUrl()
        {
            // The path is appended straight after the base url, so the base must already end with
            // a slash.
            return $"{ServerEnvironment.GetBaseQuestsUrl()}v1/progressQuests";
        }

        private void HandleFailure(ServerErrorResponseDto serverErrorResponseDto) {
            ChannelLogger.LogDebug("PERSISTENCE", $"[SyncQuestProgressCommand] HandleFailure: {serverErrorResponseDto}");
            SyncRequest.OnCompletion(false);
            Release();
        }

        private void HandleSuccess(AwardedQuests awardedQuest) {
            // The staged batch was accepted, so its file is removed. A following DoSync then
            // stages the current delta instead of resending this batch.
            SyncPersister.Delete(); // delete sync delta file
            
            // If delta holder has been updated while this one was processing,
            // re-run this command to sync those updates
            if (DeltaHolder.NeedsSync()) {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncQuestProgressCommand] HandleSuccess but more to do");
                // The command stays retained for another round. This round's awarded quests are
                // not applied; only the response of the last round reaches FromDto.
                DoSync();
            } else {
                // Merges the server's awarded quests into the held progress, then stores the
                // result in memory and on disk before reporting success.
                var updatedProgress = QuestProgressDtoTranslator.FromDto(awardedQuest, ProgressHolder.GetProgress());

                ProgressHolder.SetProgress(updatedProgress);
                ProgressPersister.Write(updatedProgress);

                ChannelLogger.LogDebug("PERSISTENCE", "[SyncQuestProgressCommand] HandleSuccess done");
                SyncRequest.OnCompletion(true);
                Release();
            }
        }
    }
}
