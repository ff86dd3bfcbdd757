/*
 * Throttle that always reports itself initialized and returns 1.0 as the sampling value for every
 * key.
 */
using LanroNix.Utilities;

namespace LanroNix.Cheats
{
    public class CheatThrottle : IThrottle
    {
        public bool IsInitialized() {
            return true;
        }

        public double GetSamplingValueFor(string key){
            return 1.0;
        }
    }
}
