// Stand-in for StrangeIoC strange.extensions.injector.api.IInjector: builds instances and fills their [Inject] members.
using System;

namespace strange.extensions.injector.api
{
    public interface IInjector
    {
        IInjectionBinder binder { get; set; }

        object Instantiate(Type type);

        object Inject(object target);
    }
}
