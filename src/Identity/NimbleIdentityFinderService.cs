namespace BravoNor.Identity
{
    /// <summary>
    /// Finds the identity through the Nimble account service: the persona id, with the service's
    /// access token as the auth token.
    /// </summary>
    public class NimbleIdentityFinderService : IdentityFinderService
    {
        [Inject] public NimbleNexus NimbleNexus { private get; set; }

        public override void FindIdentity()
        {
            NimbleNexus.RequestPersona((persona, error) =>
            {
                if (NimbleNexus.IsError(error) || persona == null || string.IsNullOrEmpty(persona.PersonaId))
                {
                    FailureSignal.Dispatch();
                    return;
                }

                SuccessSignal.Dispatch(new IdentityAndToken { Id = persona.PersonaId, Token = NimbleNexus.GetAccessToken() });
            });
        }

        public override string GetCurrentAuthToken()
        {
            return NimbleNexus.GetAccessToken();
        }
    }
}
