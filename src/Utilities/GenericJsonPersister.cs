/*
 * Loads, writes and deletes one object of type T as JSON at a fixed path under the persistent data
 * folder. The file system, path root and serializer are injected, so an instance must be injected
 * before use. LoadOrCreate falls back to a new T when the file is missing or fails to parse, and
 * Write creates the directory and clears the read-only flag before overwriting.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Data;

using System;

namespace BravoNor.Utilities
{
	public class GenericJsonPersister<T> : Persister<T> where T : new()
	{
		public readonly string PathRelativeToPersistentDataPath;

		public GenericJsonPersister(string pathRelativeToPersistentDataPath)
		{
			PathRelativeToPersistentDataPath = pathRelativeToPersistentDataPath;
		}

		[Inject]
		public FilePaths FilePaths { private get; set; }

		[Inject]
		public FileSystem FileSystem { private get; set; }

		[Inject]
		public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

		private string FullFileName()
		{
			// Plain concatenation, so the relative path must carry its own leading separator when
			// PersistentDataPath has no trailing one.
			return FilePaths.PersistentDataPath + PathRelativeToPersistentDataPath;
		}

		public virtual T LoadOrCreate()
		{
			string fullFileName = FullFileName();
			if (FileSystem.FileExists(fullFileName))
			{
				string loadFile = FileSystem.LoadFile(fullFileName);
				try
				{
					return (T)this.JsonSerializer.Deserialize(typeof(T), loadFile);
				}
				catch (Exception)
				{
					// For reference types the default is null, so a new T is built; for value
					// types the default value is returned. Parse errors are dropped without
					// logging.
					return default(T) != null ? default(T) : new T();
				}
			}
			return default(T) != null ? default(T) : new T();
		}

		public virtual void Write(T item)
		{
			string json = JsonSerializer.Serialize(typeof(T), item);
			string fullFileName = FullFileName();
			string directoryForFile = FileSystem.GetDirectoryForFile(fullFileName);
			FileSystem.CreateDirectory(directoryForFile);
			if (FileSystem.FileExists(fullFileName))
			{
				// The read-only flag is cleared first so an existing protected file can be
				// overwritten.
				FileSystem.SetIsReadOnly(fullFileName, false);
			}
			FileSystem.WriteAllTextToFile(fullFileName, json);
		}

		public virtual void Delete()
		{
			if (!FileExists())
			{
				return;
			}
			string fullFileName = FullFileName();
			FileSystem.SetIsReadOnly(fullFileName, false);
			FileSystem.DeleteFile(fullFileName);
		}

		public virtual bool FileExists()
		{
			string fullFileName = FullFileName();
			string directoryForFile = FileSystem.GetDirectoryForFile(fullFileName);
			// The directory is checked before the file.
			return FileSystem.DirectoryExists(directoryForFile) && FileSystem.FileExists(fullFileName);
		}
	}
}
