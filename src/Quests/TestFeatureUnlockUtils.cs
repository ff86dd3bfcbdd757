/*
 * Implements FeatureUnlockUtils with fixed answers and no state. Every numeric query returns zero
 * and both list queries return empty lists. The toast lookup yields empty strings, and the
 * configure and record calls do nothing. The plant HQ, zombie HQ and mulligan checks report
 * unlocked, and every should-show check returns false. Whatever the arguments, the answers never
 * change.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;

namespace BravoNor.Quests
{
    public class TestFeatureUnlockUtils : FeatureUnlockUtils
    {
        public void ConfigureFeatureUnlockProgression(FeatureUnlockQuestProgression featureUnlockProgression)
        {
        }

        public int GetGamesPlayedToShowForQuest(string questId)
        {
            return 0;
        }

        public List<string> GetFeatureUnlockAvailableQuests()
        {
            // A new empty list is built on each call, so a caller that adds to it does not affect
            // later calls.
            return new List<string> {};
        }

        public List<string> GetAllNotUnlockedFeatureUnlockQuests()
        {
            return new List<string> {};
        }

        public void GetToastMessageAndImage(String questId, out string toastMessage, out string toastImageName)
        {
            // Both out parameters must be assigned before returning. Empty strings leave callers
            // with no toast text and no image name.
            toastMessage = string.Empty;
            toastImageName = string.Empty;
        }

        public int GetQuestFunnelNumber(string questId)
        {
            return 0;
        }

        public void RecordFeatureUnlocked(string questId)
        {
        }

        public bool IsPlantHqUnlocked()
        {
            return true;
        }

        public bool ShouldShowZombieHqUnlockSequence()
        {
            return false;
        }

        public bool IsZombieHqUnlocked()
        {
            return true;
        }

        public int GetZombieHqUnlockCount()
        {
            return 0;
        }

        public bool ShouldShowFirstZombieUnlockChoice()
        {
            return false;
        }

        public bool ShouldShowSecondZombieUnlockChoice()
        {
            return false;
        }

        public bool ShouldShowFirstPlantUnlockChoice()
        {
            return false;
        }

        public bool ShouldShowSecondPlantUnlockChoice()
        {
            return false;
        }

        public bool IsMulliganUnlocked()
        {
            return true;
        }
    }
}
