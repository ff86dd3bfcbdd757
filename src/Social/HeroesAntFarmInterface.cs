/*
 * Overrides context creation so it returns a HeroesAntFarmContext bound to this interface.
 */
using AntFarm;
using UnityEngine;

namespace BravoNor.Social
{
    public class HeroesAntFarmInterface : AntFarmInterface
    {
        protected override AntFarmContext CreateContext()
        {
            return new HeroesAntFarmContext(this);
        }
    }
}
