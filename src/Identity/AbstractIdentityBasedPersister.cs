/*
 * Base for persisters whose data file lives under the current player's data store path. Subclasses
 * supply only the file name. The first operation builds a protobuf persister for the base path
 * plus that name, and every later operation reuses it. Load, write and delete are logged
 * verbosely.
 */
using strange.extensions.signal.impl;
using BravoNor.Application;
using BravoNor.Utilities;
using BravoNor.Engine.Dtos;
using BravoNor.Engine;

namespace BravoNor.Identity
{
	public abstract class AbstractIdentityBasedPersister<T> : Persister<T> where T : new()
	{
		private GenericProtobufPersister<T> IdentityAwarePersister;

		[Inject]
		public PlayerDataStoreLocator PlayerDataStoreLocator {protected get; set;}

		[Inject]
		public FilePaths FilePaths { private get; set; }

		[Inject]
		public FileSystem FileSystem { private get; set; }

		[Inject]
		public ISerializationPlatform SerializationPlatform { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { protected get; set; }

		/// <summary>
		/// The path is fixed at first use; if the store locator's base path changes later, this
		/// instance keeps using the old one.
		/// </summary>
		private GenericProtobufPersister<T> GetPersister()
		{
            if (IdentityAwarePersister == null)
            {
                IdentityAwarePersister = GenericProtobufPersister<T>.GetInstance(
                    PathForFile(),
                    FilePaths,
                    FileSystem,
                    SerializationPlatform,
                    ChannelLogger );
            }

            return IdentityAwarePersister;

        }

		private string PathForFile()
		{
			// Plain concatenation adds no separator, so either the base path must end with one or
			// the file name must start with one.
			return PlayerDataStoreLocator.GetBasePath() + GetFileName();
		}

		protected abstract string GetFileName();

        public virtual T LoadOrCreate()
		{
			ChannelLogger.LogVerbose("PERSISTENCE", string.Format("LoadOrCreate: {0}", GetFileName()));
			return GetPersister().LoadOrCreate();
		}

		public virtual void Write(T item)
		{
			ChannelLogger.LogVerbose("PERSISTENCE", string.Format("Write: {0}", GetFileName()));
			GetPersister().Write(item);
		}

		public virtual void Delete()
		{
			ChannelLogger.LogVerbose("PERSISTENCE", string.Format("Delete: {0}", GetFileName()));
			GetPersister().Delete();
		}

		public virtual bool FileExists()
		{
			return GetPersister().FileExists();
		}
	}
}
