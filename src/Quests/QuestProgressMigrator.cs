namespace BravoNor.Quests
{
    /// <summary>
    /// Migrates linear and feature unlock quests separately.
    /// </summary>
    public interface QuestProgressMigrator
    {
        void MigrateLinearQuests();
        void MigrateFeatureUnlockQuests();
    }
}
