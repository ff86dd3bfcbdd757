/*
 * Builds a request with one entry per conflicted persona and posts it as JSON with auth and
 * version headers. Retain keeps the command alive until one of the two handlers dispatches the
 * completed signal and calls Release.
 */
using BravoNor.Application;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Social;

namespace BravoNor.Identity
{
    /// <summary>
    /// Looks up the conflicting personas on the persistence server and hands the result on; a
    /// failed lookup hands on an empty set.
    /// </summary>
    public class LookUpDataForIdentityReconciliationCommand : TimedCommand
    {
        [Inject] public SocialService SocialService { private get; set; }

        [Inject] public OnLookUpDataForIdentityReconciliationCompletedSignal CompletedSignal { private get; set; }

        [Inject] public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject] public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject] public WebRequestProcessor WebRequestProcessor { private get; set; }

        protected override void OnExecute()
        {
            var personaIds = SocialService.GetConflictedPersonaIDs();
            var lookUp = new IdentityDataSet();
            // Index is the persona's position in the social service's list, so ids [a, b] give
            // entries 0 and 1.
            for (int i = 0; i < personaIds.Count; i++)
            {
                lookUp.DataSet.Add(new IdentityDataSetEntry { Index = i, PersonaID = personaIds[i] });
            }

            // Retained before the request goes out, so the command outlives OnExecute until a
            // handler calls Release.
            Retain();
            var request = WebRequestFactory.CreateSerializedJsonPostRequest<IdentityDataSet, IdentityDataSet>(
                ServerEnvironment.GetBasePersistenceUrl() + "v1/user/lookup", lookUp, HandleSuccess, HandleFailure);
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        private void HandleSuccess(IdentityDataSet found)
        {
            // A null body becomes an empty set, so listeners never receive null.
            CompletedSignal.Dispatch(found ?? new IdentityDataSet());
            Release();
        }

        private void HandleFailure(ServerErrorResponseDto error)
        {
            CommandLogger.LogWarning("ID", "Identity reconciliation lookup failed: " + error);
            CompletedSignal.Dispatch(new IdentityDataSet());
            Release();
        }
    }
}
