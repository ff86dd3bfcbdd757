using BravoNor.Engine.Records;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// When a game event fires: the trigger type and, as that type needs them, the record type,
    /// card id and turn it looks for. A card id of 0 means any card.
    /// </summary>
    public class GameEventTriggerConfig
    {
        public GameEventTriggerType Type = GameEventTriggerType.AllInstancesOfRecord;
        public RecordType RecordType;
        public int CardGuid;
        public int TurnNumber;
    }
}
