/*
 * Contract for refreshing the age-compliance value and reading it back as an integer.
 */
namespace BravoNor.Application
{
    public interface HeroesNimbleApplicationEnvironmentWrapper
    {
        void RefreshAgeCompliance();

        int GetAgeCompliance();
    }
}
