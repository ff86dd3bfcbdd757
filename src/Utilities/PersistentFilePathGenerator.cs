namespace BravoNor.Utilities
{
    public interface PersistentFilePathGenerator
    {
        /// <summary>
        /// Given a relative path within Application.persistentDataPath, produce a fully qualified file-system path.
        /// </summary>
        string GenerateFullPath(string pathRelativeToPersistentDataPath);
    }
}
