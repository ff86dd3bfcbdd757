// Stand-in for the rules engine's BravoNor.Engine.Records.RecordKey: the keys of a record's data bag.
namespace BravoNor.Engine.Records
{
    public enum RecordKey
    {
        TargetID,
        CauserID,
        DamageAmount,
        PlayedCardId,
        ENTITY_ID,
        PlayerID,
        LaneIndex,
        Amount,
        TurnNumber,
        Phase,
        CardGuid,
        Attack,
        Health,
        SunCost
    }
}
