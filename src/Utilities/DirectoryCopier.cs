/*
 * Copies one directory path to another through the FileSystem passed in with each call.
 */
namespace BravoNor.Utilities
{
    public interface DirectoryCopier
    {
        void Copy(string fromPath, string toPath, FileSystem fileSystem);
    }
}
