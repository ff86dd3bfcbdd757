/*
 * Hands out ITimer instances through GetTimer.
 */
using LanroNix.Utilities;

namespace BravoNor.Utilities 
{
    public interface TimerFactory
    {
        ITimer GetTimer(); 
    }
}
