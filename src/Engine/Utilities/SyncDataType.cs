namespace BravoNor.Engine.Utilities
{
    /// <summary>
    /// The kinds of player data ServerSyncSet syncs with the server, one sync signal each.
    /// </summary>
    public enum SyncDataType
    {
        PlayerInventory,
        User,
        PvP,
        PurchaseHistory,
        Quests,
        Decks
    }
}
