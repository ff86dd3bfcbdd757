namespace BravoNor.Application
{
    /// <summary>
    /// Loader of local text through a reader; the application binds it to StringReaderLocalLoader.
    /// </summary>
    public interface StringReaderLoader
    {
    }
}
