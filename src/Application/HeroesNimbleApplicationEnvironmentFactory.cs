/*
 * Hands out the wrapper through which age compliance is refreshed and read.
 */
namespace BravoNor.Application
{
    public interface HeroesNimbleApplicationEnvironmentFactory
    {
        HeroesNimbleApplicationEnvironmentWrapper GetInstance();
    }
}
