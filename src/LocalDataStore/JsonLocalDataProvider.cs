/*
 * Both the cached data and its persister are built lazily on first call, so every injected
 * dependency must be set before GetLocalData, PersistLocalData or ResetAndPersistLocalData runs;
 * after that, callers share one in-memory LocalData until a reset replaces it.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.Utilities;

namespace BravoNor.LocalDataStore
{
    /// <summary>
    /// Keeps the local data as JSON in a file under the persistent data path. The file is read on
    /// first use; later changes are written only by PersistLocalData.
    /// </summary>
    public class JsonLocalDataProvider : LocalDataProvider
    {
        private const string RELATIVE_PATH = "/LocalData.json";

        [Inject]
        public FilePaths FilePaths { private get; set; }

        [Inject]
        public FileSystem FileSystem { private get; set; }

        [Inject]
        public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

        private GenericJsonPersister<LocalData> Persister;
        private LocalData Data;

        public LocalData GetLocalData()
        {
            // Once loaded, the cached object is returned on every call; the file is not read
            // again, even if it changes on disk.
            if (Data == null)
            {
                Data = GetPersister().LoadOrCreate();
            }
            return Data;
        }

        public void PersistLocalData()
        {
            GetPersister().Write(GetLocalData());
        }

        public void ResetAndPersistLocalData()
        {
            // A caller that kept the earlier LocalData object still holds it; later writes persist
            // only this new one.
            Data = new LocalData();
            PersistLocalData();
        }

        private GenericJsonPersister<LocalData> GetPersister()
        {
            if (Persister == null)
            {
                // The persister gets the injected file and JSON services once and reuses them for
                // every load and write.
                Persister = new GenericJsonPersister<LocalData>(RELATIVE_PATH)
                {
                    FilePaths = FilePaths,
                    FileSystem = FileSystem,
                    JsonSerializer = JsonSerializer
                };
            }
            return Persister;
        }
    }
}
