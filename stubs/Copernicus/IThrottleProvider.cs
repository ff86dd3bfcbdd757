// Stand-in for Lanronix.Copernicus.IThrottleProvider, through which the Copernicus SDK asks the game which throttle to sample metrics by.
using LanroNix.Utilities;

namespace Lanronix.Copernicus
{
    public interface IThrottleProvider
    {
        IThrottle GetThrottle();
    }
}
