// Stand-in for the rules engine's BravoNor.Engine.History: the records of the match in the order they happened.
using System.Collections.Generic;

namespace BravoNor.Engine
{
    public class History
    {
        private readonly List<Record> Records = new List<Record>();

        public List<Record> GetRecords()
        {
            return Records;
        }

        public void AddRecord(Record record)
        {
            Records.Add(record);
        }
    }
}
