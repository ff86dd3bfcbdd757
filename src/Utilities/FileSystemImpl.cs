/*
 * Implements FileSystem by passing each call straight to the System.IO File, Directory, FileInfo
 * and Path classes. GetInstance creates one shared instance on first use.
 */
using System.Collections.Generic;
using System.IO;

namespace BravoNor.Utilities
{
    /// <summary>
    /// The file system on disk.
    /// </summary>
    public class FileSystemImpl : FileSystem
    {
        private static FileSystemImpl Instance;

        public static FileSystemImpl GetInstance()
        {
            // Created on the first call and returned on every later one.
            return Instance ?? (Instance = new FileSystemImpl());
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public string LoadFile(string path)
        {
            return File.ReadAllText(path);
        }

        public byte[] LoadFileBinary(string path)
        {
            return File.ReadAllBytes(path);
        }

        public void SetIsReadOnly(string path, bool isReadOnly)
        {
            new FileInfo(path).IsReadOnly = isReadOnly;
        }

        public void WriteAllTextToFile(string path, string contents)
        {
            File.WriteAllText(path, contents);
        }

        public void WriteAllBytesToFile(string path, byte[] data)
        {
            File.WriteAllBytes(path, data);
        }

        public void CopyFile(string fromPath, string toPath, bool overwrite)
        {
            // With overwrite false, File.Copy throws IOException when the target exists.
            File.Copy(fromPath, toPath, overwrite);
        }

        public void Move(string fromPath, string toPath)
        {
            // Directories are checked first because File.Move moves files only; a path that is
            // neither reaches File.Move, which throws FileNotFoundException.
            if (Directory.Exists(fromPath))
            {
                Directory.Move(fromPath, toPath);
            }
            else
            {
                File.Move(fromPath, toPath);
            }
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public void CreateDirectory(string path)
        {
            // Creates any missing parent directories and does nothing when the directory already
            // exists.
            Directory.CreateDirectory(path);
        }

        public void DeleteFile(string path)
        {
            // File.Delete does not throw when the file is missing.
            File.Delete(path);
        }

        public IEnumerable<string> EnumerateFiles(string path)
        {
            // Lazily enumerates only the files directly in the directory, not those in
            // subdirectories.
            return Directory.EnumerateFiles(path);
        }

        public string[] GetDirectories(string path)
        {
            return Directory.GetDirectories(path);
        }

        public string GetDirectoryForFile(string path)
        {
            // Returns the path without its last part, or null for a root.
            return Path.GetDirectoryName(path);
        }

        public TextReader CreateFileReader(string path)
        {
            // The caller owns the returned reader and must dispose it.
            return File.OpenText(path);
        }

        public TextWriter CreateFileWriter(string path)
        {
            // Creates or truncates the file and writes UTF-8; the caller must dispose the writer.
            return File.CreateText(path);
        }
    }
}
