using BravoNor.Cheats;
using LanroNix.Cheats;
using LanroNix.Utilities;
using Lanronix.Copernicus;

namespace BravoNor.Common
{
    /// <summary>
    /// Telemetry is sampled by the shares in the GATS config, unless the Copernicus full-throttle
    /// cheat is on, which samples every metric in.
    /// </summary>
    public class ThrottleDecider : IThrottleProvider
    {
        [Inject]
        public GatsThrottle GatsThrottle { private get; set; }

        [Inject]
        public CheatThrottle CheatThrottle { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        public IThrottle GetThrottle()
        {
            if (DebugConfig.CopernicusFullThrottle)
            {
                return CheatThrottle;
            }
            return GatsThrottle;
        }
    }
}
