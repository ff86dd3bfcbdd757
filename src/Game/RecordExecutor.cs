using BravoNor.Engine;

namespace BravoNor.Game
{
    /// <summary>
    /// Carries out one history record on the client.
    /// </summary>
    public interface RecordExecutor
    {
        void Execute(Record record);
    }
}
