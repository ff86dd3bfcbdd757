namespace BravoNor.Utilities
{
    /// <summary>
    /// Reader of files; the application binds it to FileReader.
    /// </summary>
    public interface IFileReader
    {
    }
}
