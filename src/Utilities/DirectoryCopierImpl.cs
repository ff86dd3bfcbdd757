/*
 * Copies a directory tree recursively through the FileSystem abstraction. Copy creates the target
 * directory when needed, copies each top-level file that the target lacks, then calls itself for
 * each subdirectory.
 */
using System.IO;
using BravoNor.Engine;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Copies a directory tree file by file. Files already at the target are kept, not replaced.
    /// </summary>
    public class DirectoryCopierImpl : DirectoryCopier
    {
        private readonly ChannelLogger Logger;

        public DirectoryCopierImpl(ChannelLogger logger)
        {
            Logger = logger;
        }

        public void Copy(string fromPath, string toPath, FileSystem fileSystem)
        {
            if (!fileSystem.DirectoryExists(toPath))
            {
                fileSystem.CreateDirectory(toPath);
            }
            foreach (string file in fileSystem.EnumerateFiles(fromPath))
            {
                string target = Path.Combine(toPath, Path.GetFileName(file));
                // An existing target file is left as it is. For example, copying A/x.txt into B
                // when B/x.txt exists does nothing for that file, so repeated copies only add
                // missing files.
                if (fileSystem.FileExists(target))
                {
                    continue;
                }
                fileSystem.CopyFile(file, target, false);
                // The message is passed as a lambda, so the string is built only if the logger
                // calls it.
                Logger.LogVerbose(LogChannels.PERSISTENCE, () => $"Copied '{file}' to '{target}'");
            }
            foreach (string directory in fileSystem.GetDirectories(fromPath))
            {
                // Each subdirectory maps to a same-named folder under the target, which the
                // recursive call creates if it is missing.
                Copy(directory, Path.Combine(toPath, Path.GetFileName(directory)), fileSystem);
            }
        }
    }
}
