namespace BravoNor.Common
{
    /// <summary>
    /// Answers from the Nimble accounts whether the player has logged in with Facebook, and as whom.
    /// </summary>
    public class NimbleFacebookInfoProvider : FacebookInfoProvider
    {
        private const string FACEBOOK_AUTHENTICATOR = "facebook";

        public bool IsFacebookConnected()
        {
            return NimbleBridge_NexusService.GetComponent().GetLoggedInAuthenticators().Contains(FACEBOOK_AUTHENTICATOR);
        }

        public string GetFacebookId()
        {
            return NimbleBridge_NexusService.GetComponent().GetAuthenticatorUserId(FACEBOOK_AUTHENTICATOR);
        }
    }
}
