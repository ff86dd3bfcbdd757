namespace BravoNor.Utilities
{
    /// <summary>
    /// Provider that never creates a canvas: every key gives null.
    /// </summary>
    public class NullDebugCanvasProvider : DebugCanvasProvider
    {
        public DebugCanvas GetOrCreateDebugCanvas(string key)
        {
            return null;
        }
    }
}
