/*
 * Loads all hero quest chain progress, reads one hero's progress, and records progress by quest
 * id.
 */
using System.Collections.Generic;

namespace BravoNor.Quests
{
    public interface IHeroQuestProgressService
    {
        List<HeroQuestChainProgress> LoadHeroQuestProgresses();
        HeroQuestChainProgress GetProgressForHero(string heroId);

        void RecordProgress(string questId, int progress);
    }
}
