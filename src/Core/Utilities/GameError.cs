namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Why a match could not be set up or went on; Unknown when no cause is given.
    /// </summary>
    public class GameError
    {
        public GameErrorCode ErrorCode;
    }
}
