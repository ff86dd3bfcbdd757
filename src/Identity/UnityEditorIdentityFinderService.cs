namespace BravoNor.Identity
{
    /// <summary>
    /// Editor finder that fails a set number of times before it succeeds, so the failure paths can
    /// be tried out.
    /// </summary>
    public class UnityEditorIdentityFinderService : IdentityFinderService
    {
        const string EDITOR_IDENTITY_TOKEN = "EditorUseOnly";
        int NumberOfFailuresRemaining;

        [Inject] public UnityEditorIdentityProviderComponent UnityEditorIdentityProviderComponent { get; set; }

        [Inject] public UnityEditorIdentityGenerator UnityEditorIdentityGenerator { get; set; }

        [PostConstruct]
        public void Init()
        {
            NumberOfFailuresRemaining = UnityEditorIdentityProviderComponent.FailuresBeforeSucceeding;
        }

        public override void FindIdentity()
        {
            // The count comes from the component; with 2, the first two calls fail and the third
            // one succeeds.
            if (NumberOfFailuresRemaining <= 0)
            {
                SuccessSignal.Dispatch(new IdentityAndToken
                    { Id = UnityEditorIdentityGenerator.GetExistingOrGenerateNewIdentifier(), Token = EDITOR_IDENTITY_TOKEN });
            }
            else
            {
                NumberOfFailuresRemaining--;
                FailureSignal.Dispatch();
            }
        }

        public override string GetCurrentAuthToken()
        {
            return EDITOR_IDENTITY_TOKEN;
        }
    }
}
