/*
 * Loads or creates, writes and deletes one persisted item of type T, and reports whether its file
 * exists.
 */
namespace BravoNor.Utilities
{
    public interface Persister<T>
    {
        T LoadOrCreate();
        void Write(T item);
        void Delete();
        bool FileExists();
    }
}
