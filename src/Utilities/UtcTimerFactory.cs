/*
 * Implements TimerFactory by returning a new Timer on every GetTimer call.
 */
using LanroNix.Utilities;

namespace BravoNor.Utilities
{
    public class UtcTimerFactory : TimerFactory
    {
        public ITimer GetTimer()
        {
            return new Timer();
        }
    }
}
