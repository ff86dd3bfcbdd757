/*
 * Answers feature-unlock questions from a configured FeatureUnlockQuestProgression. It covers
 * which quests are available or still locked, the games played before a quest shows, toast text
 * and image, funnel number, and recording an unlock. It also says whether the HQs and mulligans
 * are unlocked and whether unlock sequences or choices should show.
 */
using System.Collections.Generic;

namespace BravoNor.Quests
{
    public interface FeatureUnlockUtils {
        void ConfigureFeatureUnlockProgression(FeatureUnlockQuestProgression featureUnlockProgression);
        
        int GetGamesPlayedToShowForQuest(string questId);
        
        List<string> GetFeatureUnlockAvailableQuests();

        List<string> GetAllNotUnlockedFeatureUnlockQuests();

        /// <summary>
        /// Returns both the message and the image name through out parameters.
        /// </summary>
        void GetToastMessageAndImage(string questId, out string toastMessage,
            out string toastImageName);
        
        int GetQuestFunnelNumber(string questId);

        void RecordFeatureUnlocked(string questId);

        bool IsPlantHqUnlocked();

        bool ShouldShowZombieHqUnlockSequence();
        
        bool IsZombieHqUnlocked();
        
        int GetZombieHqUnlockCount();

        bool ShouldShowFirstZombieUnlockChoice();

        bool ShouldShowSecondZombieUnlockChoice();

        bool ShouldShowFirstPlantUnlockChoice();

        bool ShouldShowSecondPlantUnlockChoice();

        bool IsMulliganUnlocked();
    }
}
