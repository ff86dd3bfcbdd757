namespace BravoNor.PackOpening
{
    /// <summary>
    /// Bound by the store as a shared instance; nothing in the game asks it for anything.
    /// </summary>
    public class PackDataConverter
    {
    }
}
