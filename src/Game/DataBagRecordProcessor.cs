using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Reacts to the history records of the types it processes.
    /// </summary>
    public interface DataBagRecordProcessor
    {
        bool ProcessesType(RecordType type);

        void ProcessRecord(DataBagRecord record);
    }
}
