/*
 * Scans the whole match history on every call and returns the data-bag records of one type, in
 * history order.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Picks records of the match's history.
    /// </summary>
    public class HistoryFilter
    {
        [Inject]
        public History History { private get; set; }

        public List<DataBagRecord> GetRecordsOfType(RecordType type)
        {
            var records = new List<DataBagRecord>();
            foreach (Record record in History.GetRecords())
            {
                // Records that are not DataBagRecord become null through "as" and are skipped.
                var dataBagRecord = record as DataBagRecord;
                if (dataBagRecord != null && dataBagRecord.RecordType == type)
                {
                    records.Add(dataBagRecord);
                }
            }
            // A new list on each call, empty when nothing matches.
            return records;
        }
    }
}
