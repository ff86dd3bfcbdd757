namespace BravoNor.Core.Data
{
    /// <summary>
    /// What is shown before the battle: its name, used for its narrative too.
    /// </summary>
    public class PreGameConfig
    {
        public string Name;
    }
}
