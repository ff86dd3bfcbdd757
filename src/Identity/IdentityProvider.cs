using BravoNor.Multiplayer.Identity;

namespace BravoNor.Identity
{
    /// <summary>
    /// Holds the player's identity and its auth token once a finder has found them.
    /// </summary>
    public class IdentityProvider : AuthedIdentityProvider
    {
        private string Identity;
        private string AuthToken;

        public virtual void SetIdentity(string identity, string authToken)
        {
            Identity = identity;
            AuthToken = authToken;
        }

        public virtual bool HasIdentity()
        {
            return !string.IsNullOrEmpty(Identity);
        }

        /// <summary>
        /// Throws MissingIdentityException until an identity is set.
        /// </summary>
        public virtual string GetIdentity()
        {
            if (!HasIdentity())
            {
                throw new MissingIdentityException();
            }
            return Identity;
        }
    }
}
