// Stand-in for the rules engine's typed records in BravoNor.Engine.Records (data bags of a fixed type).
namespace BravoNor.Engine.Records
{
    public class BlockRecord : DataBagRecord
    {
        public BlockRecord() : base(RecordType.Block)
        {
        }
    }

    public class UnslowRecord : DataBagRecord
    {
        public UnslowRecord() : base(RecordType.Unslowed)
        {
        }

        public int TargetId
        {
            get { return GetEntityId(RecordKey.TargetID); }
        }
    }

    public class PlayerCardDestroyedRecord : DataBagRecord
    {
        public const RecordType TYPE = RecordType.PlayerCardDestroyed;

        public PlayerCardDestroyedRecord() : base(TYPE)
        {
        }
    }
}
