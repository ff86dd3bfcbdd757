/*
 * Where a sync attempt stands: not tried, running, succeeded or failed.
 */
namespace BravoNor.Engine.Utilities
{
    public enum SyncStatus
    {
        NotTried,
        InProgress,
        Succeeded,
        Failed
    }
}
