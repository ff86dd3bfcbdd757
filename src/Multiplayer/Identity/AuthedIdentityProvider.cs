namespace BravoNor.Multiplayer.Identity
{
    /// <summary>
    /// The identity the server requests are made for.
    /// </summary>
    public interface AuthedIdentityProvider
    {
        string GetIdentity();
    }
}
