using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Hands each data bag record to the processors added to it that process its type, in the
    /// order they were added.
    /// </summary>
    public class GameEventRecordProcessor
    {
        private readonly List<DataBagRecordProcessor> Processors = new List<DataBagRecordProcessor>();

        public void AddProcessor(DataBagRecordProcessor processor)
        {
            Processors.Add(processor);
        }

        public void ProcessRecord(Record record)
        {
            var dataBagRecord = record as DataBagRecord;
            if (dataBagRecord == null)
            {
                return;
            }
            foreach (DataBagRecordProcessor processor in Processors.ToArray())
            {
                if (processor.ProcessesType(dataBagRecord.RecordType))
                {
                    processor.ProcessRecord(dataBagRecord);
                }
            }
        }
    }
}
