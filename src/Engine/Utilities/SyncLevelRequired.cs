namespace BravoNor.Engine.Utilities
{
    /// <summary>
    /// Ordered. IfNecessary syncs only when there is local data to send; Force syncs regardless;
    /// Always syncs regardless behind the network spinner, and its failure holds the sync set for
    /// a retry.
    /// </summary>
    public enum SyncLevelRequired
    {
        IfNecessary,
        Force,
        Always
    }
}
