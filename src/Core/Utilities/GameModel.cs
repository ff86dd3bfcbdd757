using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// The state of the match the client shows: which hero entity is the local player's and which
    /// the opponent's, and whether the match runs, failed or is over.
    /// </summary>
    public class GameModel
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        public GameState GameState;
        public int LocalPlayerId = -1;
        public int OpponentPlayerId = -1;

        public GameError Error { get; private set; }

        public bool IsLocalPlayer(int entityId)
        {
            return entityId == LocalPlayerId;
        }

        /// <summary>
        /// A card belongs to the side its faction component puts it on; an unknown id is nobody's.
        /// </summary>
        public bool IsLocalPlayersCard(int cardId)
        {
            Entity card = EntityModel.GetEntityById(cardId);
            Entity localPlayer = EntityModel.GetEntityById(LocalPlayerId);
            return card != null && localPlayer != null && card.GetFaction() == localPlayer.GetFaction();
        }

        public FactionType GetLocalPlayerFaction()
        {
            Entity localPlayer = EntityModel.GetEntityById(LocalPlayerId);
            return localPlayer == null ? FactionType.Invalid : localPlayer.GetFaction();
        }

        public bool IsLocalPlayerPlants()
        {
            return GetLocalPlayerFaction() == FactionType.Plants;
        }

        public void SetErrorState(GameError error)
        {
            Error = error;
            GameState = GameState.Error;
        }
    }
}
