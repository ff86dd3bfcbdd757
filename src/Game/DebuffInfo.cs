namespace BravoNor.Game
{
    /// <summary>
    /// An amount taken off something, and what took it.
    /// </summary>
    public class DebuffInfo
    {
        public int Amount;
        public int SourceId = -1;
    }
}
