/*
 * Adds its debug menu entries to the DebugMenuEntrySet it is given.
 */
namespace BravoNor.Utilities
{
    public interface DebugEntrySetBuilder
    {
        void AddEntries(DebugMenuEntrySet entrySet);
    }
}
