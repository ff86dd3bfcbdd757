using System;
using BravoNor.Engine.Records;
using BravoNor.Engine.Utilities;

namespace BravoNor.Game
{
    /// <summary>
    /// A record and what is done with it; a record nothing handles does nothing.
    /// </summary>
    public class RecordExecutable : IExecutable
    {
        private readonly DataBagRecord Record;
        private readonly Action<DataBagRecord> Handler;

        public RecordExecutable(DataBagRecord record, Action<DataBagRecord> handler)
        {
            Record = record;
            Handler = handler;
        }

        public void Execute()
        {
            if (Record != null && Handler != null)
            {
                Handler(Record);
            }
        }
    }
}
