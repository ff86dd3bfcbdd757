// Stand-in for StrangeIoC strange.extensions.injector.impl.InjectionException: raised when a request cannot be injected.
using System;

namespace strange.extensions.injector.impl
{
    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message)
        {
        }
    }
}
