// Stand-in for StrangeIoC strange.extensions.injector.api.IInjectionBinding: the fluent description of one injection binding.
using System;
using System.Collections.Generic;

namespace strange.extensions.injector.api
{
    public interface IInjectionBinding
    {
        IList<Type> keys { get; }

        IInjectionBinding Bind<T>();

        IInjectionBinding Bind(Type key);

        IInjectionBinding To<T>();

        IInjectionBinding To(Type type);

        IInjectionBinding ToSingleton();

        IInjectionBinding ToValue(object value);

        IInjectionBinding ToName(object name);

        IInjectionBinding ToInject(bool value);

        IInjectionBinding CrossContext();
    }
}
