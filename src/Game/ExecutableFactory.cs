using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Game
{
    /// <summary>
    /// Turns a history record into what the client does with it.
    /// </summary>
    public interface ExecutableFactory
    {
        IExecutable CreateExecutable(Record record);
    }
}
