/*
 * Groups file and directory operations behind one interface, which is how DirectoryCopier receives
 * them. Files can be read as text, bytes or a TextReader and written as text, bytes or a
 * TextWriter. Files are listed as an IEnumerable from EnumerateFiles, and directories as an array
 * from GetDirectories.
 */
using System.Collections.Generic;
using System.IO;

namespace BravoNor.Utilities
{
	public interface FileSystem
	{
		bool FileExists(string path);
		string LoadFile(string path);
		byte[] LoadFileBinary(string path);
		void SetIsReadOnly(string path, bool isReadOnly);
		void WriteAllTextToFile(string path, string contents);
		void WriteAllBytesToFile(string path, byte[] data);
		void CopyFile(string fromPath, string toPath, bool overwrite);
		void Move(string fromPath, string toPath);
		bool DirectoryExists(string path);
		void CreateDirectory(string path);
		void DeleteFile(string path);
	    IEnumerable<string> EnumerateFiles(string path);
		string[] GetDirectories(string path);
		string GetDirectoryForFile(string path);
		TextReader CreateFileReader(string path);
		TextWriter CreateFileWriter(string path);
	}
}
