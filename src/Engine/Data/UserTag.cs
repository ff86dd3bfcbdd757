/*
 * User.Tag(UserTag, int) stores each member under its ToString name, so renaming a member changes
 * the counter key it reads and writes.
 */
namespace BravoNor.Engine.Data
{
    /// <summary>
    /// Counters and flags kept on the user. The quest progression tags start at QuestFirstDay (7)
    /// and run below 30; TotalTagCount stays last.
    /// </summary>
    public enum UserTag
    {
        Tutorial1Completed,
        Tutorial2Completed,
        Tutorial3Completed,
        Tutorial_DeckBuilderFtue,
        HasSeenPrologue,
        PvpRankedEnabled,
        Competitve_Onboarding_Complete,
        /// <summary>
        /// The explicit 7 equals the value this member would take anyway after
        /// Competitve_Onboarding_Complete (6), and values 8 to 29 have no member.
        /// </summary>
        QuestFirstDay = 7,
        /// <summary>
        /// Numbering restarts at 30 and counts up from here, so ChoicePlants2Complete is 31.
        /// </summary>
        ChoicePlants1FtueComplete = 30,
        ChoicePlants2Complete,
        ChoiceZombies1Complete,
        ChoiceZombies2Complete,
        Completed_First_Unlock_Choice,
        Completed_Zombie_First_Unlock_Choice,
        Completed_Zombie_Second_Unlock_Choice,
        Completed_ZombieHQ_Revealed_In_Game_Over,
        Onboarding_Quest_Unlock_Third_Choice_Played,
        CompletedCampaignGames,
        CompletedCasualGames,
        CompletedConstructedGames,
        PvEWonCampaignGames,
        PvEWonCasualGames,
        TotalPlantPvEWins,
        TotalZombiePvEWins,
        TotalPvpGames,
        DailyDefeats,
        EloPve,
        EloPveResetPlayedCount,
        PlantSessions,
        ZombieSessions,
        TotalQuestCompletions,
        QuestProgressMigrationFinished,
        QUEST_INFO_TICKER_PLANT,
        QUEST_INFO_TICKER_ZOMBIE,
        HasSeenStore,
        TutorialSeenStoreOffers,
        /// <summary>
        /// This is 58, one past the last tag's value, not the 36 members above it, because of the
        /// gap below 30. A member inserted anywhere above shifts every value after it.
        /// </summary>
        TotalTagCount
    }
}
