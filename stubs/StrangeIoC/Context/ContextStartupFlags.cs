// Stand-in for StrangeIoC strange.extensions.context.api.ContextStartupFlags: which startup steps a context leaves to its caller.
using System;

namespace strange.extensions.context.api
{
    [Flags]
    public enum ContextStartupFlags
    {
        AUTOMATIC = 0,
        MANUAL_MAPPING = 1,
        MANUAL_LAUNCH = 2
    }
}
