using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Decks
{
    /// <summary>
    /// Stores the player's decks under the name "PlayerDecks".
    /// </summary>
    public class LocalPlayerDecksPersister : AbstractIdentityBasedPersister<PlayerDeckCollection>
    {
        protected override string GetFileName()
        {
            return "PlayerDecks";
        }
    }
}
