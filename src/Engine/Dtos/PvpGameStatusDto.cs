namespace BravoNor.Engine.Dtos
{
    /// <summary>
    /// The multiplayer server's answer about a matched game: Ready once both players have joined.
    /// </summary>
    public class PvpGameStatusDto
    {
        public const string READY = "Ready";

        public string Status;
    }
}
