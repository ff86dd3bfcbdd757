// Stand-in for StrangeIoC strange.extensions.injector.api.IInjectionBinder: maps types (and names) to how their instances are made.
using System;
using strange.framework.api;

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder : IInstanceProvider
    {
        IInjector injector { get; set; }

        IInjectionBinding Bind<T>();

        IInjectionBinding Bind(Type key);

        IInjectionBinding GetBinding<T>();

        IInjectionBinding GetBinding<T>(object name);

        IInjectionBinding GetBinding(Type key, object name);

        void Unbind<T>();

        void Unbind<T>(object name);

        void Unbind(Type key, object name = null);

        void Unbind(IInjectionBinding binding);

        T GetInstance<T>(object name);

        object GetInstance(Type key, object name);
    }
}
