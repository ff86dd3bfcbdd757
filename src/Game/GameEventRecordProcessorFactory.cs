using BravoNor.Core.Data;

namespace BravoNor.Game
{
    /// <summary>
    /// Builds the record processor for one game event config.
    /// </summary>
    public interface GameEventRecordProcessorFactory
    {
        DataBagRecordProcessor CreateProcessor(GameEventConfig config);
    }
}
