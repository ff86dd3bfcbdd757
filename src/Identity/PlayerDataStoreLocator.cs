namespace BravoNor.Identity
{
    /// <summary>
    /// Where the current player's files are kept, relative to the persistent data path.
    /// </summary>
    public class PlayerDataStoreLocator
    {
        [Inject]
        public IdentityProvider IdentityProvider { private get; set; }

        /// <summary>
        /// "/PlayerData/&lt;identity&gt;/", so one device keeps each player's data apart.
        /// </summary>
        public virtual string GetBasePath()
        {
            return "/PlayerData/" + IdentityProvider.GetIdentity() + "/";
        }
    }
}
