/*
 * Returns the debug canvas for a key and creates one if none exists.
 */
namespace BravoNor.Utilities
{
    public interface DebugCanvasProvider
    {
        DebugCanvas GetOrCreateDebugCanvas(string key);
    }
}
