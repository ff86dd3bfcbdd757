namespace BravoNor.Game
{
    /// <summary>
    /// Names of the two game event processor lists: run before a record's animation is queued,
    /// or after.
    /// </summary>
    public static class GameEventRecordProcessorKeys
    {
        public const string PreAnimation = "GameEventRecordProcessorPreAnimation";
        public const string PostAnimation = "GameEventRecordProcessorPostAnimation";
    }
}
