namespace BravoNor.Application
{
    /// <summary>
    /// Loader of binary resources; the application binds it to ResourceBinaryLoader.
    /// </summary>
    public interface BinaryLoader
    {
    }
}
