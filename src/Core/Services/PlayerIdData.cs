namespace BravoNor.Core.Services
{
    /// <summary>
    /// A player of the match and the hero entity they play.
    /// </summary>
    public class PlayerIdData
    {
        public string PlayerId;
        public int EntityId;
    }
}
