/*
 * Gets local data, persists it, or resets it and persists in one call.
 */
using BravoNor.Engine.Data;

namespace BravoNor.LocalDataStore
{
    public interface LocalDataProvider
    {
        LocalData GetLocalData();

        void PersistLocalData();

        void ResetAndPersistLocalData();
    }
}
