/*
 * Values run from 0 to 3 in declared order, so moving a member changes its value.
 */
namespace BravoNor.LandingScreen
{
    public enum LandingScreenEventSortOrder
    {
        QuestUnlockTutorial,
        StoreTutorial,
        ZombieHqUnlock,
        DraperInterstitial
    } 
}
