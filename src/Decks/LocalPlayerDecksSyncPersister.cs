using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Decks
{
    /// <summary>
    /// Stores the deck changes being sent while a server sync is in progress, under the name
    /// "PlayerDecksSyncInProgress".
    /// </summary>
    public class LocalPlayerDecksSyncPersister : AbstractIdentityBasedPersister<PlayerDeckCollection>
    {
        protected override string GetFileName()
        {
            return "PlayerDecksSyncInProgress";
        }
    }
}
