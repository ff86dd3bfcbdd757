namespace BravoNor.Engine.Data
{
    /// <summary>
    /// Data sent to the server in batches.
    /// </summary>
    public class SyncBatch
    {
        /// <summary>
        /// Set on a delta sent to the server, so a batch sent again is applied once.
        /// </summary>
        public string BatchIdentifier;
    }
}
