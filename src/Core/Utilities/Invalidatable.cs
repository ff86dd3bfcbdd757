namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// A cache that can be told to drop what it holds.
    /// </summary>
    public interface Invalidatable
    {
        void Invalidate();
    }
}
