namespace BravoNor.Engine.Utilities
{
    /// <summary>
    /// Collects the data types to sync, each at the level it needs, then syncs them with SyncData;
    /// the results come with SyncDataCompleteSignal.
    /// </summary>
    public interface ISyncCoordinator
    {
        void RequestSyncLevel(SyncDataType syncDataType, SyncLevelRequired syncLevelRequired);

        void SyncData();
    }
}
