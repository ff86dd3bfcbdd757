using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Decks
{
    /// <summary>
    /// Stores the deck changes not yet synced under the name "PlayerDecksDelta".
    /// </summary>
    public class LocalPlayerDecksDeltaPersister : AbstractIdentityBasedPersister<PlayerDeckCollection>
    {
        protected override string GetFileName()
        {
            return "PlayerDecksDelta";
        }
    }
}
