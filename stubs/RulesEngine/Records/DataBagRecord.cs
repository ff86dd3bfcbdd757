// Stand-in for the rules engine's BravoNor.Engine.Records.DataBagRecord: a record of one type with its values by key.
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine.Utilities;

namespace BravoNor.Engine.Records
{
    public class DataBagRecord : Record
    {
        private readonly Dictionary<RecordKey, int> Values = new Dictionary<RecordKey, int>();

        public DataBagRecord(RecordType recordType)
        {
            RecordType = recordType;
        }

        public RecordType RecordType { get; private set; }

        public DataBagRecord Set(RecordKey key, int value)
        {
            Values[key] = value;
            return this;
        }

        public bool HasValue(RecordKey key)
        {
            return Values.ContainsKey(key);
        }

        public int GetValue(RecordKey key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>0 when the key is missing.</summary>
        public int GetInt(RecordKey key)
        {
            return GetValue(key, 0);
        }

        /// <summary>-1 when the key is missing.</summary>
        public int GetEntityId(RecordKey key)
        {
            return GetValue(key, -1);
        }

        public override string ToDebugString(EntityStringFormatter formatter)
        {
            return RecordType + " {" + string.Join(", ", Values.Select(pair => pair.Key + "=" + Format(formatter, pair.Key, pair.Value))) + "}";
        }

        private static string Format(EntityStringFormatter formatter, RecordKey key, int value)
        {
            bool isEntity = key == RecordKey.TargetID || key == RecordKey.CauserID || key == RecordKey.PlayedCardId || key == RecordKey.ENTITY_ID || key == RecordKey.PlayerID;
            return isEntity && formatter != null ? formatter.Format(value) : value.ToString();
        }
    }
}
