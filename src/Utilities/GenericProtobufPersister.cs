/*
 * Keeps the same load, write and delete behaviour as the JSON persister, but stores T in binary
 * form through the injected serialization platform and logs load failures on the PERSISTENCE
 * channel. The constructor is protected, so instances come from a subclass or from GetInstance,
 * which sets the four dependencies directly instead of through injection. The full path is worked
 * out on first use and then cached.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

using System;

namespace BravoNor.Utilities
{
	public class GenericProtobufPersister<T> : Persister<T> where T : new()
	{
		private readonly string PathRelativeToPersistentDataPath;
		/// <summary>
		/// Filled on the first FullPath read. Because it is cached, FilePaths must be set before
		/// then, and later changes to PersistentDataPath are not picked up.
		/// </summary>
		private string LazyLoadedFullPath;

		protected GenericProtobufPersister(string pathRelativeToPersistentDataPath)
		{
			PathRelativeToPersistentDataPath = pathRelativeToPersistentDataPath;
		}

		[Inject]
		public FilePaths FilePaths { private get; set; }

		[Inject]
		public FileSystem FileSystem { private get; set; }

		[Inject]
		public ISerializationPlatform SerializationPlatform { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		private string FullPath
		{
			get
			{
				if (LazyLoadedFullPath == null)
				{
					LazyLoadedFullPath = GenerateDefaultFullPath(PathRelativeToPersistentDataPath);
				}
				return LazyLoadedFullPath;
			}
		}

		private string GenerateDefaultFullPath(string pathRelativeToPersistentDataPath)
		{
			return $"{FilePaths.PersistentDataPath}{pathRelativeToPersistentDataPath}";
		}

		/// <summary>
		/// Lets code outside injection build a persister; every method uses these four
		/// dependencies.
		/// </summary>
		public static GenericProtobufPersister<T> GetInstance(string pathRelativeToPersistentDataPath, FilePaths filePaths, FileSystem fileSystem, ISerializationPlatform serializationPlatform, ChannelLogger channelLogger)
		{
			return new GenericProtobufPersister<T>(pathRelativeToPersistentDataPath) {
				FilePaths = filePaths,
				FileSystem = fileSystem,
				SerializationPlatform = serializationPlatform,
				ChannelLogger = channelLogger
			};
		}

		public virtual T LoadOrCreate()
		{
			T item;
			if (FileSystem.FileExists(FullPath))
			{
				byte[] serialized = FileSystem.LoadFileBinary(FullPath);
				try
				{
					// Deserialize fills an existing instance, so the object is created before
					// reading.
					item = default(T) != null ? default(T) : new T();
					SerializationPlatform.Deserialize(serialized, item);
				}
				catch (Exception e)
				{
					ChannelLogger.LogError("PERSISTENCE", $"Exception during loadOrCreate of: {FullPath}\n{e}");
					// On failure, a fresh instance replaces the one that may be half filled.
					item = default(T) != null ? default(T) : new T();
				}
			}
			else
			{
				item = default(T) != null ? default(T) : new T();
			}
			return item;
		}

		public virtual void Write(T item)
		{
			byte[] serialized = SerializationPlatform.Serialize(item);
			string directoryForFile = FileSystem.GetDirectoryForFile(FullPath);
			FileSystem.CreateDirectory(directoryForFile);
			if (FileSystem.FileExists(FullPath))
			{
				// The read-only flag is cleared so an existing protected file can be replaced.
				FileSystem.SetIsReadOnly(FullPath, false);
			}
			FileSystem.WriteAllBytesToFile(FullPath, serialized);
		}

		public virtual void Delete()
		{
			if (!FileExists())
			{
				return;
			}
			FileSystem.SetIsReadOnly(FullPath, false);
			FileSystem.DeleteFile(FullPath);
		}

		public virtual bool FileExists()
		{
			string directoryForFile = FileSystem.GetDirectoryForFile(FullPath);
			return FileSystem.DirectoryExists(directoryForFile) && FileSystem.FileExists(FullPath);
		}
	}
}
