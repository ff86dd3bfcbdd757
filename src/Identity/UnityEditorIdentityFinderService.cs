/*
 * An editor identity finder that fails a configured number of times and then succeeds. The failure
 * count is read from the provider component after injection. Each FindIdentity call while the
 * count is positive decrements it and dispatches FailureSignal. After that, each call takes the
 * stored or newly generated editor identifier, remaps it through the reconciliation history and
 * dispatches it with a token built from it. The token depends on Identity, which only a successful
 * FindIdentity sets.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.LocalDataStore;

namespace BravoNor.Identity
{
    public class UnityEditorIdentityFinderService : IdentityFinderService
    {
        /// <summary>
        /// Prefix of every editor auth token, followed by a colon and the identity.
        /// </summary>
        const string EDITOR_IDENTITY_TOKEN = "EditorUseOnly";
        int NumberOfFailuresRemaining;
        string Identity;

        [Inject] public UnityEditorIdentityProviderComponent UnityEditorIdentityProviderComponent { get; set; }

        [Inject] public UnityEditorIdentityGenerator UnityEditorIdentityGenerator { get; set; }

        [Inject] public LocalDataProvider LocalDataProvider { get; set; }

        [PostConstruct]
        public void Init()
        {
            // With a value of 2, the first two FindIdentity calls fail and the third succeeds;
            // zero or a negative value succeeds at once.
            NumberOfFailuresRemaining = UnityEditorIdentityProviderComponent.FailuresBeforeSucceeding;
        }

        public override void FindIdentity()
        {
            if (NumberOfFailuresRemaining <= 0)
            {
                Identity = PickedInReconciliation(UnityEditorIdentityGenerator.GetExistingOrGenerateNewIdentifier());
                SuccessSignal.Dispatch(new IdentityAndToken { Id = Identity, Token = GetCurrentAuthToken() });
            }
            else
            {
                NumberOfFailuresRemaining--;
                FailureSignal.Dispatch();
            }
        }

        /// <summary>
        /// The editor has no account service to switch persona: the identity is the one last
        /// picked, in the reconciliation history, over this one.
        /// </summary>
        string PickedInReconciliation(string identity)
        {
            IdentityReconciliationHistory history = LocalDataProvider.GetLocalData().ProfileSelectionHistory;
            // A null history or null selection list counts as none. Selections apply in list
            // order, each to the previous result: if A is picked over B and then B over C, A ends
            // as C.
            foreach (IdentityReconciliationSelections selection in history == null || history.Selections == null ? new List<IdentityReconciliationSelections>() : history.Selections)
            {
                identity = selection.IdentitiesToPickFrom.Contains(identity) ? selection.IdentityPicked : identity;
            }
            return identity;
        }

        /// <summary>
        /// The editor token names the identity, so the server keeps each identity's data apart.
        /// </summary>
        public override string GetCurrentAuthToken()
        {
            // Before a successful FindIdentity, Identity is null and the token is just the prefix
            // and a colon.
            return EDITOR_IDENTITY_TOKEN + ":" + Identity;
        }
    }
}
