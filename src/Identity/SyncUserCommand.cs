/*
 * Sends pending user changes to the user sync endpoint and completes the injected SyncRequest.
 * Pending changes live in UserDeltaHolder. Before sending, they are copied into a sync-in-progress
 * file with a batch identifier and the delta is cleared, so new changes collect apart from the
 * batch in flight. On success the file is deleted; if more changes arrived in the meantime,
 * another batch is sent, and otherwise the server's user is accepted. The command is retained
 * across the request and released on either outcome.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Utilities;

namespace BravoNor.Identity
{
    public class SyncUserCommand : TimedCommand
    {
        /// <summary>
        /// Records whether an unconfirmed batch file from an earlier attempt existed when DoSync
        /// began.
        /// </summary>
        bool UserSyncAlreadyExists;

        [Inject] public SyncRequest SyncRequest { get; set; }

        [Inject] public UserSyncPersister UserSyncPersister { get; set; }

        [Inject] public UserService UserService { get; set; }

        [Inject] public UserDeltaHolder UserDeltaHolder { get; set; }

        [Inject] public WebRequestProcessor WebRequestProcessor { get; set; }

        [Inject] public ServerEnvironment ServerEnvironment { get; set; }

        [Inject] public ChannelLogger ChannelLogger { get; set; }

        [Inject] public WebRequestFactory WebRequestFactory { get; set; }

        [Inject] public GuidGenerator GuidGenerator { get; set; }

        protected override void OnExecute()
        {
            ChannelLogger.LogDebug("PERSISTENCE", "[SyncUserCommand] Execute");

            // At level IfNecessary with no batch file and an empty delta, the command completes
            // with false, which the set records as Failed, and it is never retained.
            if (LevelIsIfDeltaAndNothingToSync())
            {
                ChannelLogger.LogDebug("PERSISTENCE",
                    "[SyncUserCommand] Nothing to sync");
                SyncRequest.OnCompletion(false);
                return;
            }

            // Retain keeps the command alive until HandleSuccess or HandleFailure calls Release.
            Retain();
            DoSync();
        }

        bool LevelIsIfDeltaAndNothingToSync()
        {
            return SyncRequest.LevelRequired == SyncLevelRequired.IfNecessary
                   && !UserSyncPersister.FileExists()
                   && !UserDeltaHolder.NeedsSync();
        }

        void DoSync()
        {
            // An existing file is an unconfirmed earlier batch and is resent as it stands, without
            // the newer delta merged in.
            UserSyncAlreadyExists = UserSyncPersister.FileExists();
            var user = UserSyncPersister.LoadOrCreate();
            // A stored batch that has no identifier gets one and is written back, so later resends
            // reuse the same identifier.
            if (UserSyncAlreadyExists && user.BatchIdentifier == null)
            {
                user.BatchIdentifier = GuidGenerator.GenerateGuid();
                UserSyncPersister.Write(user);
            }

            // The delta becomes the new batch and is written to file before the delta is cleared,
            // so the changes are on disk in one of the two places at every step.
            if (!UserSyncAlreadyExists)
            {
                user = UserDeltaHolder.GetUserDelta();
                user.BatchIdentifier = GuidGenerator.GenerateGuid();
                UserSyncPersister.Write(user);
                UserDeltaHolder.ClearDelta();
            }

            var url = GenerateUrl();
            var request =
                WebRequestFactory.CreateSerializedJsonPostRequest<User, User>(url, user, HandleSuccess,
                    HandleFailure);
            // The header carries the batch identifier, which stays the same each time an
            // unconfirmed file is resent.
            request.HeaderProviders.Add(new BatchIdentifierWebRequestHeaderProvider(user.BatchIdentifier));
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        string GenerateUrl()
        {
            return "{0}v1/user/sync".Fmt(ServerEnvironment.GetBasePersistenceUrl());
        }

        void HandleFailure(ServerErrorResponseDto serverErrorResponseDto)
        {
            ChannelLogger.LogDebug("PERSISTENCE",
                "[SyncUserCommand] HandleFailure: {0}".Fmt(serverErrorResponseDto));
            // The batch file is left in place, so the next sync resends the same batch.
            SyncRequest.OnCompletion(false);
            Release();
        }

        void HandleSuccess(User userFromServer)
        {
            // The batch is confirmed; deleting its file lets the next DoSync take the delta
            // instead.
            UserSyncPersister.Delete();

            // If changes arrived during the request, this response is not accepted and a new batch
            // is sent; only the final response reaches UserService.
            if (UserDeltaHolder.NeedsSync())
            {
                ChannelLogger.LogDebug("PERSISTENCE",
                    "[SyncUserCommand] HandleSuccess but more to do");
                DoSync();
            }
            else
            {
                UserService.AcceptUserFromServer(userFromServer);
                SyncRequest.OnCompletion(true);
                ChannelLogger.LogDebug("PERSISTENCE",
                    "[SyncUserCommand] HandleSuccess done");
                Release();
            }
        }
    }
}
