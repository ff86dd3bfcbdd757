namespace BravoNor.Game
{
    /// <summary>
    /// A card (entity id) the local player puts into a lane (index).
    /// </summary>
    public class PlayCardRequest
    {
        public int CardEntityId;
        public int LaneIndex;
    }
}
