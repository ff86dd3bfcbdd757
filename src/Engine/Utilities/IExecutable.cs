/*
 * One runnable action; NullExecutable is the implementation that does nothing.
 */
namespace BravoNor.Engine.Utilities
{
    public interface IExecutable
    {
        void Execute();
    }
}
