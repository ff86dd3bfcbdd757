/*
 * Supplies a HeroesNimbleMtxWrapper instance; HeroesNimbleMtx is one implementation of that
 * wrapper.
 */
namespace BravoNor.Application
{
    public interface HeroesNimbleMtxFactory
    {
        HeroesNimbleMtxWrapper GetInstance();
    }
}
